/*
 * Loads a fixed set of match UI panels into slots indexed by the MatchUI enum, keeps a typed
 * reference to each, and gathers the panels that carry an IGameStateUI component into one
 * GameStateUI group. Game state callbacks first decide whether the whole play UI is shown and then
 * forward to that group. Init has to run before any state callback, because it creates the group
 * and loads the panels. Clear drops the references and the group, and after that nothing is
 * forwarded. Other callbacks connect the game menu, pause popup and player-change panel to the
 * pause, option and player-change flow through gameInterface delegates and gameMgr states.
 */
using UnityEngine;
using System;
using Match;

public class MatchActionPlayUI : UIManager, IGameStateUI
{
    #region enum
    /// <summary>
    /// Each value is used as a slot index in LoadUI, and Max is passed to NewBases as the count. A
    /// new panel therefore needs its own entry placed before Max.
    /// </summary>
    enum MatchUI
    {
        GameMenu = 0,       // 게임 메뉴 UI
        ScoreBoard,         // 점수판
        ChangePlayer,       // 선수 교체 UI
        GameOption,         // 옵션
        PausePopup,         // 팝업 UI, 일시중지
        HitResult,          // 타격 결과
        PitcherAdmission,   // 투수용 교체 입장
        BatterAdmission,    // 타자용 교체 입장
        PlayerInfo,         // 선수 정보 듀얼 콘텐츠
        BuffIcon,           // 버프 아이콘 UI
        GetScore,           // 득점 UI
        VersusTimer,        // 타임 시간 출력 UI
        InningChange,       // 이닝
        PlayerChangeView,   // 선수 교체 후 스탯 변경 보여줄 UI

        Error,              // 경기에러 UI

        DetailView,           // 시야 UI
        Message,             // 메시지
        Max,
    };
    #endregion

    [HideInInspector]
    public MatchActionScoreBoardUI scoreBoardUI { get; private set; } // 점수판
    [HideInInspector]
    public MatchPausePopupUI pausePopupUI { get; private set; } // 팝업ui - 일시정지, 팝업 상하단 이미지 처리로 인해 스크립트를 직접 가져온다.
    [HideInInspector]
    public MatchHitResultUI hitResultUI { get; private set; }   // 타격 결과 UI
    [HideInInspector]
    public MatchPlayerChangeUI changePlayerUI { get; private set; } // 게임 선수교체
    [HideInInspector]
    public GamePlayerInfoUI playerInfoUI { get; private set; } // 선수 정보 듀얼 콘텐츠
    [HideInInspector]
    public GameGetScoreUI getScoreUI { get; private set; } // 득점 UI
    [HideInInspector]
    public GamePitcherAdmissionUI pitcherAdmissionUI { get; private set; } // 투수용 교체 입장
    [HideInInspector]
    public GameBatterAdmissionUI batterAdmissionUI { get; private set; } // 타자용 교체 입장
    [HideInInspector]
    public GameActionInningChangeUI inningChangeUI { get; private set; } // 이닝
    [HideInInspector]
    public GameOptionUI optionUI { get; private set; } //  게임 옵션
    [HideInInspector]
    public GamePlayerChangeViewUI changeViewUI { get; private set; } // 선수 교체 연출 UI
    [HideInInspector]
    public GameErrorUI errorUI { get; private set; }        // 에러UI
    [HideInInspector]
    public MatchDetailViewUI detailViewUI { get; private set; }        // 디테일 뷰 UI    
    [HideInInspector]
    public MatchMessageUI messageUI { get; private set; }        // 메세지 UI    
    [HideInInspector]
    public GameBuffIconUI buffIconUI { get; private set; }        // 버프 아이콘 UI    

    [HideInInspector]
	public MatchGameMenuUI gameMenuUI { get; private set; } // 게임 메뉴 UI

    /// <summary>
    /// Filled by LoadUI during Init with each loaded panel that has an IGameStateUI component.
    /// OnEnter, OnUpdate and OnExit are forwarded through it.
    /// </summary>
    private GameStateUI   stateUIs { get; set; }


	/// <summary>
	/// These shortcuts go through Match.Instance on every access, so they always read the current
	/// managers instead of cached ones.
	/// </summary>
	DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    GameInfo    gameInfo { get { return gameMgr.gameInfo; } }
    GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    PlayModuleType playModule { get { return gameMgr.curModuleType; } }

	#region function
	public override void Init()
	{
        // Must be created before the LoadUI calls below, because LoadUI only registers a panel
        // when the group is non-null.
        stateUIs = new GameStateUI();
		base.NewBases((int)MatchUI.Max);
		base.Init();
		
		// A panel reference can come back null, so the wiring below checks each panel before
		// attaching handlers.
		gameMenuUI     = LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, "GameMenuUI");
        scoreBoardUI   = LoadUI<MatchActionScoreBoardUI>(MatchUI.ScoreBoard, "ScoreBoardUI");
		pausePopupUI   = LoadUI<MatchPausePopupUI>(MatchUI.PausePopup, "PausePopupUI");
		hitResultUI	   = LoadUI<MatchHitResultUI>(MatchUI.HitResult, "HitResultUI");
		changePlayerUI = LoadUI<MatchPlayerChangeUI>( MatchUI.ChangePlayer, "PlayerChangeUI" );
		playerInfoUI   = LoadUI<GamePlayerInfoUI>( MatchUI.PlayerInfo, "PlayerInfoUI" );
		getScoreUI	   = LoadUI<GameGetScoreUI>( MatchUI.GetScore, "GetScoreUI" );
		pitcherAdmissionUI	= LoadUI<GamePitcherAdmissionUI>( MatchUI.PitcherAdmission, "PitcherAdmissionUI" );
		batterAdmissionUI	= LoadUI<GameBatterAdmissionUI>( MatchUI.BatterAdmission, "BatterAdmissionUI" );
		inningChangeUI		= LoadUI<GameActionInningChangeUI>( MatchUI.InningChange, "InningChangeUI" );
        optionUI = LoadUI<GameOptionUI>(MatchUI.GameOption, "OptionUI");
        changeViewUI = LoadUI<GamePlayerChangeViewUI>(MatchUI.PlayerChangeView, "ChangeViewUI");
        errorUI = LoadUI<GameErrorUI>(MatchUI.Error, "ErrorUI");
        detailViewUI = LoadUI<MatchDetailViewUI>(MatchUI.DetailView, "DetailViewUI");
        messageUI = LoadUI<MatchMessageUI>(MatchUI.Message, "MessageUI");
        buffIconUI = LoadUI<GameBuffIconUI>(MatchUI.BuffIcon, "GameBuffIconUI");

        if (gameMenuUI != null)
        {
            // The menu's time button goes to OnTime. The same "OnRefreshStaffSkillUI" event is
            // attached again for buffIconUI further down, so one event refreshes both panels.
            gameMenuUI.onTime = this.OnTime;
			gameMgr.gameInterface.AttachDelegate("OnRefreshStaffSkillUI", gameMenuUI.OnRefresh);
        }

        if (pausePopupUI != null)
        {
            pausePopupUI.onClickConfig = this.OnOpenConfig;
            pausePopupUI.onClickChange = this.OnOpenPlayerChange;
            
			// A pause raised through gameInterface reaches the params overload of OnTime and opens
			// the same popup as the menu button.
			gameMgr.gameInterface.AttachDelegate("OnGamePause", this.OnTime);
        }

        if (changePlayerUI != null)
        {
            // Closing the player-change panel reports a cancel through OnClosePlayerChange.
            changePlayerUI.onClose = this.OnClosePlayerChange;
        }
		
		if (buffIconUI != null)
		{
			gameMgr.gameInterface.AttachDelegate("OnRefreshStaffSkillUI", buffIconUI.OnRefreshIcon);
		}
	}

    public override void Clear()
    {
		gameMenuUI = null;
        scoreBoardUI = null;
		pausePopupUI = null;
		hitResultUI = null;
		changePlayerUI = null;
		playerInfoUI = null;
		getScoreUI = null;
		pitcherAdmissionUI = null;
		batterAdmissionUI = null;
		inningChangeUI = null;
        optionUI = null;
        changeViewUI = null;
        detailViewUI = null;

        // The group is emptied and dropped before base.Clear, so state callbacks that arrive
        // afterwards skip forwarding.
        stateUIs.Clear();
        stateUIs = null;

        base.Clear();
    }

    /// <summary>
    /// Activates the panel at the enum's slot from the resource path given. If the panel has an
    /// IGameStateUI component, it is added to stateUIs so it receives state callbacks. A null
    /// result is returned as is and is not registered.
    /// </summary>
    private T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        T ui = base.Active<T>((int)type, new UIResc(path));

        if (stateUIs != null)
        {
            IGameStateUI iGameStateUI = ui != null ? ui.GetComponent<IGameStateUI>() : null;
            if (iGameStateUI != null)
            {
                stateUIs.Add(iGameStateUI);
            }
        }

        return ui;
    }

    #endregion


    #region 콜백
 	private void OnTime()
	{
        // While any tutorial runs, the time request is ignored entirely: no popup opens and
        // gameInterface.OnTime is not sent.
        if (Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE) { return; }

        if (pausePopupUI != null)
        {
            pausePopupUI.SetActive(true);
            // The pause is only reported to gameInterface when the popup exists to show it.
            gameInterface.OnTime(true);
        }
	}

    /// <summary>
    /// This params form matches the gameInterface delegate signature so OnTime can be attached as
    /// an event handler; the arguments are ignored.
    /// </summary>
    private void OnTime(params System.Object[] args)
    {
        OnTime();
    }

    private void OnOpenConfig()
    {
        if (optionUI != null)
        {
            optionUI.OnOpen();
        }
    }

    /// <summary>
    /// Closes the popup first. The change panel is not opened here; when it exists, the pause is
    /// marked as this player's own and the game is moved to the Pause state.
    /// </summary>
    private void OnOpenPlayerChange()
    {
        if (pausePopupUI != null)
        {
            pausePopupUI.Close();
        }

        if (changePlayerUI != null)
        {
            gameInfo.isMyPause = true;
            gameMgr.SetGameState(StateType.Pause);
        }
    }

    private void OnClosePlayerChange()
    {
        // The cancel is always reported. Only in a local game does it also reopen the pause popup
        // and return the state to PitchAndSteal; otherwise the state is left unchanged here.
        gameInterface.OnChangePlayerCancel();

        if( gameMgr.isLocalGame )
        {
            OnTime();
            gameMgr.SetGameState(StateType.PitchAndSteal);
        }
    }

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
        gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
    }
    #endregion

    #region Interface
    /// <summary>
    /// Visibility is decided first, and a hidden UI does not pass OnEnter to its panels. OnUpdate
    /// and OnExit below forward whether or not the UI is active.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);

        if (isActive == false) return;

        if (stateUIs != null)
        {
            stateUIs.OnEnter(state);
        }
    }

    public void OnUpdate(StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnUpdate(state);
        }
    }

    public void OnExit(StateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnExit(state);
        }
    }

    /// <summary>
    /// Each listed state shows the UI only in a manual or view game, and any state not listed hides
    /// it. For example, Throw in a game that is neither manual nor view gives active = false, so
    /// OnEnter stops before the panels.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool active = false;
        switch (state)
        {
            case StateType.None:
            case StateType.StartWait:
            case StateType.Wait:
            case StateType.MatchInfo:
            case StateType.AttackLineupInfo:
            case StateType.DefenseLineupInfo:
            case StateType.PitcherAdmission:
            case StateType.BatterAdmission:
            case StateType.PlayerStatusView:

            case StateType.PitchAndSteal:
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.TurnEnd:
            case StateType.HomeRun:
            case StateType.Score:
            case StateType.ChangeInning:
            case StateType.ChangeInningEnd:
            case StateType.ChangePlayer:
            case StateType.Pause:
            case StateType.GameEnd:
            case StateType.GameExit:
                // 자동 게임이라면 갱신 용도 비활성화
                active = (gameMgr.isManualGame || gameMgr.isViewGame);
                break;
        }

        SetActive(active);
    }
    #endregion
}
