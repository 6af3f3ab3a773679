/*
 * Spectator action container. Init loads the menu, scoreboard, hit result, player, admission,
 * inning, detail and chat UIs into slots, and registers those that implement Match.IGameStateUI.
 * It then hooks the menu refresh and the chat display to named game-interface delegates. State
 * callbacks are forwarded to the registered UIs, with OnEnter gated on the container's own
 * visibility, which is on in the listed states only for manual or view games.
 */
using UnityEngine;

public class WatchActionUI : UIManager, Match.IGameStateUI {
	/// <summary>
	/// Slot indices. Max sizes the slot array in NewBases, so new entries must go before it.
	/// </summary>
	enum MatchUI
	{
		GameMenu,				// 게임 메뉴바(기권, 옵션등)
		ScoreBoard,				// 스코어 바드
		ChangePlayer,			// 플레이어 교체창
		GameOption,				// 옵션
		PausePopup,				// 나가기
		HitResult,				// 안타, 아웃등
		PitcherAdmission,		// 투수 라인업 보여주기.
		BatterAdmission,		// 선수 등장창
		PlayerInfo,				// 플레이어 정보
		BuffIcon,				// 버프 정보
		GetScore,				// 득점
		VersusTimer,			// 타이머		
		InningChange,			// 이닝교체
		PlayerChangeView,		// 선수교체 보기
		Error,
		DetailView,				// 디테일 뷰
		Message,				// 메세지 팝업
		Chat,					// 채팅
		Member,					// 관전자 목록

		Max,
	}

	//==============================================================================================
	// MEMBERS
	//----------------------------------------------------------------------------------------------
	[HideInInspector]
	public MatchActionScoreBoardUI			scoreBoardUI		{ get; private set; }
	[HideInInspector]
	public MatchHitResultUI					hitResultUI			{ get; private set; }
	[HideInInspector]
	public MatchPlayerChangeUI				changePlayerUI		{ get; private set; }
	[HideInInspector]
	public GamePlayerInfoUI					playerInfoUI		{ get; private set; }
	[HideInInspector]
    public GameGetScoreUI			        getScoreUI		    { get; private set; }
	[HideInInspector]
    public GamePitcherAdmissionUI			pitcherAdmissionUI	{ get; private set; }
	[HideInInspector]
	public GameBatterAdmissionUI		    batterAdmissionUI	{ get; private set; }
	[HideInInspector]
	public GamePlayerChangeViewUI		    changeViewUI		{ get; private set; }
	[HideInInspector]
	public GameActionInningChangeUI		    inningChangeUI		{ get; private set; }
	[HideInInspector]
	public MatchDetailViewUI				detailViewUI		{ get; private set; }
	[HideInInspector]
	public MatchGameMenuUI					gameMenuUI			{ get; private set; }
	[HideInInspector]
	public WatchChatUI						watchChatUI			{ get; private set; }

	/// <summary>
	/// Registered state-aware children, added by LoadUI during Init.
	/// </summary>
	Match.GameStateUI						stateUIs			{ get; set; }
	//==============================================================================================
	// PROPERTIES
	//----------------------------------------------------------------------------------------------
	Match.DataManager						dataMgr				{	get { return Match.Instance.dataMgr; }	}
	Match.GameManager						gameMgr				{ get { return Match.Instance.gameMgr; } }
	Match.GameInfo							gameInfo			{	get { return gameMgr.gameInfo; }	}
	Match.GameInterface						gameInterface		{	get { return gameMgr.gameInterface; }	}
	Match.PlayModuleType					playModule			{	get { return gameMgr.curModuleType; } }

	//==============================================================================================
	// METHOD (UIBase)
	//----------------------------------------------------------------------------------------------
	public override void Init()
	{
		// Must exist before the LoadUI calls so they can register children.
		stateUIs = new Match.GameStateUI();
	
        // The slot array is sized from Max before base.Init and the loads that fill it.
        NewBases((int)MatchUI.Max);
        base.Init();

		// Each call stores the UI in its slot and, when the UI implements Match.IGameStateUI,
		// registers it. The delegate hookups below depend on gameMenuUI and watchChatUI being
		// non-null.
		gameMenuUI			= LoadUI<MatchGameMenuUI>(		MatchUI.GameMenu,			"GameMenuUI");
        scoreBoardUI		= LoadUI<MatchActionScoreBoardUI>(MatchUI.ScoreBoard,		"ScoreBoardUI");
		hitResultUI 		= LoadUI<MatchHitResultUI>(		MatchUI.HitResult,			"HitResultUI");
		changePlayerUI 		= LoadUI<MatchPlayerChangeUI>(	MatchUI.ChangePlayer,		"PlayerChangeUI");
		playerInfoUI 		= LoadUI<GamePlayerInfoUI>(		MatchUI.PlayerInfo, 		"PlayerInfoUI");
		getScoreUI 			= LoadUI<GameGetScoreUI>(		MatchUI.GetScore, 			"GetScoreUI");
		pitcherAdmissionUI 	= LoadUI<GamePitcherAdmissionUI>(MatchUI.PitcherAdmission,	"PitcherAdmissionUI");
		batterAdmissionUI 	= LoadUI<GameBatterAdmissionUI>(MatchUI.BatterAdmission, 	"BatterAdmissionUI");
		changeViewUI 		= LoadUI<GamePlayerChangeViewUI>(MatchUI.PlayerChangeView, 	"ChangeViewUI");
		inningChangeUI 		= LoadUI<GameActionInningChangeUI>(MatchUI.InningChange, 	"InningChangeUI");
		detailViewUI 		= LoadUI<MatchDetailViewUI>(	MatchUI.DetailView,			"DetailViewUI");
		watchChatUI 		= LoadUI<WatchChatUI>(			MatchUI.Chat,				"WatchChatUI");

		// 대결 vs 액션 대결중 스태프 버프 정보 갱신 Action 연결
		if(gameMenuUI != null)
			gameMgr.gameInterface.AttachDelegate("OnRefreshStaffSkillUI", gameMenuUI.OnRefresh);

		// 채팅 출력 Action 연결
		if(watchChatUI != null)
			gameMgr.gameInterface.AddDelegate("OnShowChat_Action", watchChatUI.ShowChat);
	}

	public override void Clear()
	{
		// base.Clear runs before the references are dropped here, the reverse of the order in
		// GameVersusPlayUI.Clear.
		base.Clear();

		gameMenuUI				= null;
        scoreBoardUI            = null;
        hitResultUI             = null;
        changePlayerUI          = null;
		playerInfoUI 			= null;
		changeViewUI	 		= null;
		inningChangeUI			= null;
		detailViewUI			= null;
		watchChatUI				= null;

		// 리스트의 것은 GC에 걸리지 않지만, 리스트는 GC 걸려준다.
		stateUIs.Clear();
		// From here on, the state callbacks and LoadUI skip their forwarding and registration.
		stateUIs	= null;
	}

	T LoadUI<T>( MatchUI type, string path ) where T : UIBase
	{
		// A null result, or a UI without Match.IGameStateUI, is returned but not registered.
		var		ui 	= Active<T>((int)type, new UIResc(path));

		if(stateUIs != null)
		{
			var	v	= ui != null ? ui.GetComponent<Match.IGameStateUI>() : null;
			if(v != null)
				stateUIs.Add(v);
		}

		return ui;
	}


	//==============================================================================================
	// METHOD (Local)
	//----------------------------------------------------------------------------------------------
	public void OnClickOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnClickCancelSound()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	public void OnTimeSound()
	{
		// Plays through the match's game sound rather than the AppSound UI sounds.
		gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
	}

	//==============================================================================================
	// METHOD (Interface)
	//----------------------------------------------------------------------------------------------
	#region Interface

	//--------------------------------------------------------------------------------
	public void OnEnter( Match.StateType state )
	{
		SetActive(state);

		// Children receive OnEnter only while this container is active.
		if(isActive == false)
			return;

		if(stateUIs != null)
			stateUIs.OnEnter(state);
	}

	//--------------------------------------------------------------------------------
	public void OnUpdate( Match.StateType state )
	{
		// Update and exit are forwarded whatever the visibility is.
		if(stateUIs != null)
			stateUIs.OnUpdate(state);
	}

	//--------------------------------------------------------------------------------
	public void OnExit( Match.StateType state )
	{
		if(stateUIs != null)
			stateUIs.OnExit(state);
	}

	public void SetActive( Match.StateType state )
    {
		// Hidden unless the state is listed. Listed states show it only in manual or view games,
		// so a game that is neither keeps it hidden in every state.
		bool	bActive	= false;
        switch ( state )
        {
            case Match.StateType.None:
            case Match.StateType.StartWait:
            case Match.StateType.Wait:
            case Match.StateType.MatchInfo:
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo:
			case Match.StateType.PitcherAdmission:
			case Match.StateType.BatterAdmission:
			case Match.StateType.PlayerStatusView:
			case Match.StateType.PitchAndSteal:
			case Match.StateType.ThrowWait:
			case Match.StateType.ThrowStart:
			case Match.StateType.Throw:
			case Match.StateType.Hit:
			case Match.StateType.ThrowEnd:
			case Match.StateType.Hold:
			case Match.StateType.Control:
			case Match.StateType.ControlEnd:
			case Match.StateType.TurnEnd:
			case Match.StateType.HomeRun:
			case Match.StateType.Score:
			case Match.StateType.ChangeInning:
			case Match.StateType.ChangeInningEnd:
			case Match.StateType.ChangePlayer:
			case Match.StateType.Pause:
			case Match.StateType.GameEnd:
			case Match.StateType.GameExit:
				bActive	= gameMgr.isManualGame || gameMgr.isViewGame;
				break;
        }

		SetActive(bActive);
    }
	#endregion // Interface
}
