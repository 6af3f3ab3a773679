/*
 * Club card menu entry on the club main screen. It shows the player's club card, hides the setup
 * button unless the member has at least one editing right, and offers search, info, setup and
 * leave actions. Apply draws the card and checks permissions, while Refresh only redraws the card.
 * Leaving asks for confirmation and hands the request to ClubInterface.
 */
using UnityEngine;
using Unit;
using Club;
using Utility = Club.Utility;

public class ClubMainClubCardItemUI : UIBase, ClubMyInfoListUI.IMenu
{
	[SerializeField]
	private StringUIs unit_Strings = null;
	[SerializeField]
	private ClubCardUI clubCardUI = null;
	[SerializeField]
	private UIButtonEx button_Setup = null;

	// Properties
	private ClubManager clubMgr { get { return ClubManager.Inst; } }

	// 검색
	public System.Action onMoveSearch = null;
	// 설정 클릭
	public System.Action onClickSetup {get; set;}
	
	public override void Init()
	{
		base.Init();
		StringUIs.SetLabel(unit_Strings, 0, 970111);
		StringUIs.SetLabel(unit_Strings, 1, 970112);

	}
	
	public void Apply()
	{
		// IsShow always returns true here, so this hide branch is never taken.
		if(!IsShow())
		{
			SetActive(false);
			return;
		}
		if(clubCardUI != null)
		{
			clubCardUI.Apply(clubMgr.clubBase);
			// Permissions are checked only in Apply. Refresh leaves the setup button as it was.
			CheckAutohrity();
		}
		
	}
	public void Refresh()
	{
		if(!IsShow())
		{
			SetActive(false);
			return;
		}
		
		if(clubCardUI != null)
		{
			clubCardUI.Apply(clubMgr.clubBase);
		}
	}
	public bool IsShow() { return true; }


	void CheckAutohrity()
	{
		bool bisSetup = Utility.IsAuth(ClubAuthority.isModifyName, clubMgr.myMemberInfo.authLevel);
		bool bJoinCondition = Utility.IsAuth(ClubAuthority.IsJoinCondition, clubMgr.myMemberInfo.authLevel);
		bool bIntro = Utility.IsAuth(ClubAuthority.isDescription, clubMgr.myMemberInfo.authLevel);
		bool bIsEmblem = Utility.IsAuth(ClubAuthority.isModifyEmblem, clubMgr.myMemberInfo.authLevel);

		// The setup button shows if the member's auth level grants any one of name, join
		// condition, description or emblem editing.
		UIUtil.SetActive(button_Setup, bisSetup||bJoinCondition||bIntro||bIsEmblem);
	}

	// 검색
	public void OnMoveSearch()
	{
		ClubInterface.OnMoveSubScene(ClubSceneState.Search);
	}
	// 탈퇴 클릭
	public void OnQuit()
    {
		// Leaving is refused while the occupation manager reports an occupation in progress, and a
		// message is shown instead.
		if (clubMgr.occupyMgr.IsIng())
		{
			MessageUI.Active(970378);
			return;
		}

		// The confirmation text includes the leave wait time from the club define table. The quit
		// request is sent only when the player presses Ok.
		MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetStringFormat(970413, ClubDefineTBL.GetData(ClubDefine.LeaveWaitTime)), (MsgID msgID) => {
            if (msgID == MsgID.Ok)
            {
                ClubInterface.OnClubQuit();
            }
        });
    }
	
	public void OnSetup()
	{
		if(onClickSetup != null)
			onClickSetup();
	}

	public void OnInfo()
	{
		// The info box opens on its first tab with the player's own club.
		ClubInfomationBoxUI.Open(new ClubInfomationBoxUI.SetInfo(){myClubBase = ClubManager.Inst.clubBase, startTab = 0});
	}

    // 사운드
    public void OnOKSound() { AppSound.PlayUISound(UIEffectSound.Ok); }
	public void OnSelectSound() { AppSound.PlayUISound(UIEffectSound.MenuSelect); }
}
