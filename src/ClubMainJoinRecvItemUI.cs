/*
 * Menu entry for incoming club join requests. It appears only to members who may confirm joins in
 * a club with the Signup join type, and it shows the club card and the pending request count.
 * Clicking opens the join-request list at index 0.
 */
using UnityEngine;
using Unit;

public class ClubMainJoinRecvItemUI : UIBase, ClubMyInfoListUI.IMenu
{
    [SerializeField]
    private ClubCardUI uiClubCard = null;
    [SerializeField]
    private StringUIs unit_Strings = null;
    [SerializeField]
    private UILabel label_Count = null;
	
    // Properties
    private ClubManager clubMgr { get { return ClubManager.Inst; } }


    // Event
    public System.Action onJoinRecv {get; set;}

    public System.Action<int> onConfirm {get;set;}

    public System.Action<int> onReject {get;set;}

    public System.Action<int> onLineup {get; set;}

    public override void Init()
    {
        base.Init();
        StringUIs.SetLabel(unit_Strings, 0, 970113);
        StringUIs.SetLabel(unit_Strings, 1, 970114);
    }

    public void Apply()
    {
        if(!IsShow())
        {
            SetActive(false);
            return;
        }

        // Apply reactivates the entry because an earlier call may have hidden it.
        SetActive(true);
        if(uiClubCard != null)
        {
            uiClubCard.Apply(clubMgr.clubBase);
        }

        if(label_Count != null)
        {
            UIUtil.SetLabel(label_Count, clubMgr.joinRecvCount);
        }
    }

    /// <summary>
    /// Refresh runs the full Apply, so visibility is checked again whenever authority or join type
    /// changes.
    /// </summary>
    public void Refresh()
    {
        Apply();
    }

    public bool IsShow()
    {
        // Both conditions must hold. A club with another join type hides the entry even from
        // members with join-confirm authority.
        return Club.Utility.IsAuth(ClubAuthority.isJoinConfirm, clubMgr.myMemberInfo.authLevel) && 
            (clubMgr.clubBase.joinType == Club.JoinType.Signup);
    }

    public void OnJoinRecv()
    {
        ClubInterface.OnClubJoinRecvList(0);
    }

    // 사운드
    public void OnOKSound() { AppSound.PlayUISound(UIEffectSound.Ok); }
	
}
