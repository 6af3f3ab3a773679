using UnityEngine;

/// <summary>
/// Box to give a club member another rank (manager, head coach, coach or none); OK sends the
/// change for the picked rank.
/// </summary>
public class ClubMemberAuthBoxUI : UIBase
{
    public class SetInfo
    {
        public Club.User user;
    }

    [SerializeField] UILabel label_Name;
    /// <summary>The member's rank now, and the rank picked (changing with each pick).</summary>
    [SerializeField] UILabel label_Auth;
    [SerializeField] UILabel label_SelectAuth;

    SetInfo setInfo { get; set; }
    public ClubMemberLevel selectLevel { get; private set; }

    public static ClubMemberAuthBoxUI Open(SetInfo setInfo)
    {
        ClubMemberAuthBoxUI ui = MainUI.ActiveUI<ClubMemberAuthBoxUI>(UI.ClubMemberAuthBoxUI, new UIResc("Club/BoxUI/ClubMemberAuthBoxUI"), true, false);
        if (null != ui) { ui.Apply(setInfo); }
        return ui;
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void Apply(SetInfo setInfo)
    {
        if (setInfo == null || setInfo.user == null) return;
        this.setInfo = setInfo;
        selectLevel = setInfo.user.authLevel;
        UIUtil.SetLabel(label_Name, setInfo.user.userName);
        UIUtil.SetLabel(label_Auth, Club.Utility.GetAuthName(setInfo.user.authLevel));
        ApplySelect();
    }

    void ApplySelect() { UIUtil.SetLabel(label_SelectAuth, Club.Utility.GetAuthName(selectLevel)); }

    public void OnSelectManager() { selectLevel = ClubMemberLevel.Manager; ApplySelect(); }
    public void OnSelectHeadCoach() { selectLevel = ClubMemberLevel.HeadCoach; ApplySelect(); }
    public void OnSelectCoach() { selectLevel = ClubMemberLevel.Coach; ApplySelect(); }
    public void OnSelectNone() { selectLevel = ClubMemberLevel.None; ApplySelect(); }

    /// <summary>Sends the rank change when the rank differs from the member's own.</summary>
    public void OnClickOK()
    {
        if (setInfo != null && setInfo.user != null && setInfo.user.authLevel != selectLevel)
            ClubInterface.OnClubMemberAuthLevelChange(setInfo.user.userKey, selectLevel);
        OnClose();
    }

    public void OnClose()
    {
        MainUI.InactiveUI<ClubMemberAuthBoxUI>(UI.ClubMemberAuthBoxUI);
    }
}
