/*
 * An invitation popup. Open activates it, and Apply fills in the inviter's name, team logo and
 * team colour. OnAccept and OnCancel report the answer through onConfirm, which must be assigned
 * before either button is pressed. OnClose and Shuts only hide the popup without calling
 * onConfirm.
 */
using UnityEngine;

public class FriendMatchAcceptBoxUI : UIBase
{
    [UnityEngine.SerializeField]
    private UILabel[] label;
    [UnityEngine.SerializeField]
    private UILabel label_invite;
    [UnityEngine.SerializeField]
    private UISprite sprite_logo;
    [UnityEngine.SerializeField]
    private UISprite sprite_teamcolor;

    public System.Action<bool> onConfirm;

    public static FriendMatchAcceptBoxUI Open(string name, int TeamNo)
    {
        FriendMatchAcceptBoxUI invite = MainUI.ActiveUI<FriendMatchAcceptBoxUI>(UI.FriendMatchAcceptBoxUI, new UIResc("BoxUI/FriendMatchAcceptBoxUI"));
        if (invite != null)
        {
            invite.Apply(name, TeamNo);
        }
        return invite;
    }

    public override void Init()
    {
        base.Init();
        // The label array needs at least two entries.
        UIUtil.SetLabel(label[0], 912214);
        UIUtil.SetLabel(label[1], 912215);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    void Apply(string name, int TeamNo)
    {
        //[#Invite_Friend#]님의 초대입니다. 수락하시겠습니까?
        UIUtil.SetLabel(label_invite, Manage.Utility.GetStringFormat(912216, name));
        // The logo is set only when the team table has an entry, while the colour is always
        // applied, using TeamNo converted through GetTeamNoFromTeamID.
        TeamListData TLD = TeamListTBL.GetData(TeamNo);
        if (TLD != null)
        {
            UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_logo), TLD.teamLogo_Temp01);
        }
        sprite_teamcolor.color = Manage.Utility.GetTeamSymbolColor(Manage.Utility.GetTeamNoFromTeamID(TeamNo));
    }
    public void OnClose()
    {
        SetActive(false);
    }

    public void OnCancel()
    {
        onConfirm(false);
        SetActive(false);
    }

    public void OnAccept()
    {
        onConfirm(true);
        SetActive(false);
    }
}
