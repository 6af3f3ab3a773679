/*
 * Runs the post-match result flow as four pages shown through VersusMatchResultSceneUI. Enter
 * wires each page panel's buttons to this scene, then forces the first page. OnNextPage and
 * OnPrevPage step currentPage through the Page enum, and OnChangePage asks the UI to show that
 * page. When a page cannot be shown, OnChangePage keeps moving in the same direction, so an empty
 * page is skipped. After a reward is picked, isRewardPickEnd and the MatchResultEx status make
 * both directions jump over RewardPick, and stepping past the last page leaves through OnLobby
 * according to the mode.
 */
using UnityEngine;



public class VersusMatchResultScene : VersusSubScene
{
	//---------------------------------------------------------------------------------------------------
	// Result Page
	//---------------------------------------------------------------------------------------------------
	public enum Page
	{
		None = -1,

		ResultView = 0,
		RewardPick = 1,
		RewardView = 2,
		ResultGrow = 3,

		Max = 4,
	}
	VersusMatchResultSceneUI	matchResultUI	= null;		
	/// <summary>
	/// Starts at Max, which no real page uses, until Enter forces ResultView.
	/// </summary>
	Page						currentPage		= Page.Max;
	/// <summary>
	/// When true, both next and previous steps jump over RewardPick; OnPickItem sets it and Enter
	/// restores it from the manager status.
	/// </summary>
	bool						isRewardPickEnd	= false;
	/// <summary>
	/// Set by OnLobby in Survival mode; after that, OnBack stops paging.
	/// </summary>
	bool						isOnSurvival	= false;

	//---------------------------------------------------------------------------------------------------
	// 생성자
	//---------------------------------------------------------------------------------------------------
	public VersusMatchResultScene(VersusScene root)
		: base(root, VersusSubScene.Type.MatchResult)
	{
	}

	public Page resultPage
	{
		get { return currentPage; }
	}

	//---------------------------------------------------------------------------------------------------
	// 콜백
	//---------------------------------------------------------------------------------------------------
	public override void Enter()
	{
		base.Enter();

		// Callbacks must be wired before OnChangePage runs, because ActiveRewardPick passes the
		// current uiRewardPick.onPickItem on to the pick panel when it applies.
		matchResultUI = sceneUI.ActiveMatchResultUI();
		if (null != matchResultUI)
		{
			matchResultUI.uiResultView.onClickNext		= this.OnNextPage;
			matchResultUI.uiResultView.onClickFriend	= this.OnClickFriend;
			matchResultUI.uiResultView.onClickGameRecord= this.OnClickGameRecord;
			matchResultUI.uiResultView.onClickExit		= this.OnLobby;

			matchResultUI.uiRewardPick.onClickNext	= this.OnNextPage;
			matchResultUI.uiRewardPick.onPickItem	= this.OnPickItem;

			matchResultUI.uiRewardView.onClickNext	= this.OnNextPage;

			matchResultUI.uiResultGrow.onClickNext	= this.OnNextPage;
			matchResultUI.uiResultGrow.onClickGrow  = this.OnClickPlayerGrow;

			bool isLive = !versusMgr.matchDataMgr.isWatch;
			matchResultUI.ActiveGuideGroup (isLive);

		}

		// OnPickItem sets the MatchResultEx status, so entering this scene again after a pick
		// still skips the pick page.
		isRewardPickEnd = versusMgr.status == Versus.eStatus.MatchResultEx ? true : false;

		// forced is true so the page is applied even if currentPage already holds ResultView.
		OnChangePage(Page.ResultView, true);


		AppSound.StopBGMSound ();
		AppSound.PlayRandomBGM ();
	}

	public override void Exit()
	{
		matchResultUI = null;
		sceneUI.InactiveMatchResultUI();
		MainTopUI.RefreshMyMoney();
		base.Exit();
	}

	public override bool OnBack()
	{
        // In Survival mode after OnLobby has run, no paging happens and false is returned.
        if (Singleton<VersusManager>.Inst.curModeType == Versus.eModeType.Survival && isOnSurvival)
        {
            return false;
        }

        bool result = OnPrevPage() == true;

		if(!result)
		{
			AppSound.PlayUISound(UIEffectSound.Cancel);
			MessageUI.Active(912031, 1.0f);	// 정상적으로 완료한 경기는 뒤로 돌아갈 수 없습니다.
		} 

		return true;
	}

	public void OnLobby()
	{
		// Each mode sets the manager status and picks where to go. Friendly waits in the
		// friendship main sub-scene, Survival clears the status and hands the back action to
		// AppMaster, Simulation returns to the simulation sub-scene, and every other mode returns
		// to the action sub-scene.
		if (Singleton<VersusManager>.Inst.curModeType == Versus.eModeType.Friendly)
		{
			versusMgr.OnStatus(Versus.eStatus.FriendlyWait);
			sceneMgr.ChangeState(VersusSubScene.Type.FriendShipMain);
		}
        else if (Singleton<VersusManager>.Inst.curModeType == Versus.eModeType.Survival)
        {
            versusMgr.OnStatus(Versus.eStatus.None);
            isOnSurvival = true;
            AppMaster.OnBack();
        }
		else if(versusMgr.curModeType == Versus.eModeType.Simulation)
		{
			versusMgr.OnStatus(Versus.eStatus.None);
			sceneMgr.ChangeState(VersusSubScene.Type.VersusSimul);
		}
		else
		{
			versusMgr.OnStatus(Versus.eStatus.None);
			sceneMgr.ChangeState(VersusSubScene.Type.VersusAction);
		}
	}

	public bool OnPrevPage()
	{
		// Example: from RewardView (2) the previous page is RewardPick (1), and once a reward is
		// picked it drops again to ResultView (0). From ResultView the result is None and only a
		// message is shown.
		Page prevPage = currentPage - 1;
		if (prevPage != Page.None)
		{
			// 보상선택 끝난 후, 보상확인 제외 처리
			if( isRewardPickEnd && prevPage == Page.RewardPick)
				prevPage = prevPage -1;
			OnChangePage(prevPage, false, false);
		}
		else
		{
			MessageUI.Active(910978, 3.0f);	// 제일 처음 화면입니다.
		}

		return true;
	}

	public void OnNextPage()
	{
		// Example: from ResultView (0) the next page is RewardPick (1), or RewardView (2) once a
		// reward is picked. From ResultGrow (3) the result is Max, and the scene takes the lobby
		// path instead.
		Page nextPage = currentPage + 1;
		if (nextPage != Page.Max)
		{
			// 보상선택 끝난 후, 보상확인 제외 처리
			if( isRewardPickEnd && nextPage == Page.RewardPick)
				nextPage = nextPage +1;

			OnChangePage(nextPage);
		}
		else
		{
			OnLobby();
		}
	}

	/// <summary>
	/// next tells which way to keep moving when the panel reports it has nothing to show.
	/// </summary>
	private void OnChangePage(Page page, bool forced = false, bool next = true)
	{
		// 같은 페이지면 무시
		if (currentPage == page && forced == false)
		{
			return;
		}

		// currentPage is stored before the panel is tried, so a failed page becomes the starting
		// point for the follow-up step and is skipped over. Example: if ActiveRewardPick returns
		// false, OnNextPage moves from RewardPick to RewardView.
		currentPage = page;

		bool successed = false;
		switch (page)
		{
		case Page.ResultView:	successed = matchResultUI.ActiveResultView(versusMgr);	break;
		case Page.RewardPick:	successed = matchResultUI.ActiveRewardPick(versusMgr);	break;
		case Page.RewardView:	successed = matchResultUI.ActiveRewardView(versusMgr);	break;
		case Page.ResultGrow:	successed = matchResultUI.ActiveResultGrow(versusMgr);	break;
		}

		if (successed == false)
		{
			if (next == true)
			{
				OnNextPage();
			}
			else
			{
				OnPrevPage();
			}
		}
	}

	public void OnClickFriend(string name)
	{
		sceneProtocol.OnSend_R_FRIEND_REQUEST(name);
	}

	public void OnClickGameRecord()
	{
		var gameResult = versusMgr.matchDataMgr.gameResult;
		var awayTeam = versusMgr.matchDataMgr.teamMgr.awayTeam;
		var homeTeam = versusMgr.matchDataMgr.teamMgr.homeTeam;
		// The user's record belongs to whichever side isUserTeam marks. The team names are still
		// passed away first, then home.
		var myRecord = (homeTeam.isUserTeam ? gameResult.homeTeamRecord : gameResult.awayTeamRecord);
		var yourRecord = (homeTeam.isUserTeam ? gameResult.awayTeamRecord : gameResult.homeTeamRecord);
		var uiBox = VersusMatchRecordBoxUI.Open(gameResult.gameSituation, 
												myRecord, 
												yourRecord, 
												awayTeam.teamName, 
												homeTeam.teamName);
	}

	public void OnPickItem()
	{
		// Picking ends the pick step: navigation now skips RewardPick, the pick panel's Next
		// button appears, and the MatchResultEx status lets a later Enter restore the flag.
		isRewardPickEnd = true;

		matchResultUI.uiRewardPick.SetActiveButtonNext(true);
		versusMgr.OnStatus(Versus.eStatus.MatchResultEx);

		Match.GameReward reward = versusMgr.matchDataMgr.gameReward;

		// Draft notices are queued only for the flags set on this match's reward.
		if(reward.draftFullGauge)
			Singleton<MissionNoticeManager>.Inst.AddDraft (MissionNoticeType.eDraftGageFull);

		if(reward.draftTokenFull)
			Singleton<MissionNoticeManager>.Inst.AddDraft (MissionNoticeType.eDraftDayFull);
	}

	public void OnClickPlayerGrow(int uID)
	{
		var card = Manage.Utility.FindPlayerCard(uID);
		// An unknown uID opens nothing.
		if (card == null) { return; }

		var boxUI = PlayerDetailBoxUI.Open(card, null, PlayerDetailBoxUI.Type.Ability, 0, 0);

		if (null != boxUI)
		{
		}
	}

	void OnClickEquip(int uID)
	{
		AppScene.Load(SceneType.TeamManageScene, 10);
	}

	void OnClickPrice(int uID)
	{
		Auction.App.Utility.SearchPlayerOtherScene(uID);
	}

	void OnClickContract(int uID)
	{
		Manage.App.Recharter.OnRecharterPlayer(uID, null);
	}

	void OnClickSkill(int uID)
	{
		TeamManage.Utility.PlayerSkillChange(uID);
	}
}


public class VersusMatchResultSceneUI : UIManager
{

	public enum UIs
	{
		MatchTitle,

		ResultView,
		RewardPick,
		RewardView,
		ResultGrow,

		Max,
	}

	public VersusMatchTitleUI		uiMatchTitle   { get; private set; } // 공통 타이틀
	public VersusMatchResultViewUI	uiResultView   { get; private set; } // 경기 결과
	public VersusMatchRewardPickUI	uiRewardPick   { get; private set; } // 보상 선택
	public VersusMatchRewardViewUI	uiRewardView   { get; private set; } // 보상 결과
	public VersusMatchResultGrowUI	uiResultGrow   { get; private set; } // 선수 성장

	public override void Init()
	{
		this.NewBases((int)UIs.Max);

		uiMatchTitle	    = this.Active<VersusMatchTitleUI>		((int)UIs.MatchTitle	, new UIResc("VersusMatchTitleUI"	)	, null, true, false);
		uiResultView	    = this.Active<VersusMatchResultViewUI>	((int)UIs.ResultView	, new UIResc("VersusMatchResultViewUI")	, null, true, false);
		uiRewardPick	    = this.Active<VersusMatchRewardPickUI>	((int)UIs.RewardPick	, new UIResc("VersusMatchRewardPickUI")	, null, true, false);
		uiRewardView	    = this.Active<VersusMatchRewardViewUI>	((int)UIs.RewardView	, new UIResc("VersusMatchRewardViewUI")	, null, true, false);
		uiResultGrow	    = this.Active<VersusMatchResultGrowUI>	((int)UIs.ResultGrow	, new UIResc("VersusMatchResultGrowUI")	, null, true, false);
		SetActiveAll(false);
	}

	public override void Clear()
	{
		base.Clear();
	}


	public void ActiveMatchTitle(VersusManager versusMgr, VersusMatchResultSceneUI.UIs type)
	{
		if (null != uiMatchTitle)
		{
			uiMatchTitle.SetActive(true);
			uiMatchTitle.Apply(versusMgr, type);
		}
	}

	public bool ActiveResultView(VersusManager versusMgr)
	{
		SetActiveAll(false);
		ActiveMatchTitle(versusMgr, UIs.ResultView);

		if (null != uiResultView && uiResultView.Apply(versusMgr))
		{
			uiResultView.SetActive(true); 
			return true;
		}

		return false;
	}

	public bool ActiveRewardPick(VersusManager versusMgr)
	{
		SetActiveAll(false);
		ActiveMatchTitle(versusMgr, UIs.RewardPick);

		var reward = versusMgr.matchDataMgr.gameReward;

		if (null != reward && null != uiRewardPick && uiRewardPick.Apply(reward))
		{
			uiRewardPick.SetActive(true);
			return true;
		}

		return false;
	}

	public bool ActiveRewardView(VersusManager versusMgr)
	{
		SetActiveAll(false);
		ActiveMatchTitle(versusMgr, UIs.RewardView);

		if (null != uiRewardView)
		{
			uiRewardView.SetActive(true);
			uiRewardView.Apply(versusMgr);
			return true;
		}

		return false;
	}

	public bool ActiveResultGrow(VersusManager versusMgr)
	{
		SetActiveAll(false);
		ActiveMatchTitle(versusMgr, UIs.ResultGrow);

		var reward = versusMgr.matchDataMgr.gameReward;

		if (null != reward && null != uiResultGrow && uiResultGrow.Apply(reward))
		{
			uiResultGrow.SetActive(true);
			return true;
		}

		return false;
	}

	public void ActiveGuideGroup(bool isActive)
	{
	}
}
