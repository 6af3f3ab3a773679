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
    }

    public void OnSelectManager() { selectLevel = ClubMemberLevel.Manager; }
    public void OnSelectHeadCoach() { selectLevel = ClubMemberLevel.HeadCoach; }
    public void OnSelectCoach() { selectLevel = ClubMemberLevel.Coach; }
    public void OnSelectNone() { selectLevel = ClubMemberLevel.None; }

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
