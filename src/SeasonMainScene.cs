/*
 * Runs the season main screen as a sub-scene state with three steps: Enter, Execute and Exit.
 * Enter works out a Mode from the season manager's state, wires the UI callbacks for that mode,
 * and falls back to the main menu when no mode fits. The UI raises events such as match start,
 * exit, roster change and recovery. The handlers here turn them into confirmation boxes, server
 * requests, season manager calls or state changes. Execute fires the break-time auto start once,
 * and Exit undoes what Enter registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

/// <summary>
/// 시즌 총괄 메인 씬
/// </summary>
public class SeasonMainScene : SeasonSubScene
{
    public enum Mode { None = -1, MatchTime, BreakTime, HRDerby, AllStar, Result, Max }
    public enum Page { None = -1, MainInfo, Record, Mission, Max }

    /// <summary>
    /// Not reset in Exit, which is why Enter opens the main info page with forced set.
    /// </summary>
    private SeasonMainScene.Page currentPage = Page.None;
    private SeasonMainScene.Mode currentMode = Mode.None;

	SeasonMainSceneUI seasonMainUI;
    SeasonMatchStart matchStart;
	/// <summary>
	/// Holds the roster picked in OnClickRosterChange until the confirmation box answers in
	/// OnApplyPlayRoster.
	/// </summary>
	int selPlayRoster;
	/// <summary>
	/// Latches the break-time auto start so Execute shows its message only once per break, instead
	/// of on every frame.
	/// </summary>
	bool isBreakAction;
    //===================================================================
    // Create & Clear
    //===================================================================
    public SeasonMainScene(SeasonScene root) : base(root, Type.SeasonMain)
    {
        matchStart = new SeasonMatchStart();
    }
    //===================================================================
    // override states
    //===================================================================
    public override void Enter()
    {
		base.Enter();

		isBreakAction = false;
		currentMode = GetCurrentMode(seasonMgr);
		// No mode fits the season state, so the season is cleaned up and reset, a message is shown
		// and the scene returns to the main menu. Nothing below runs.
		if (currentMode == Mode.None) {
			seasonMgr.Cleanup();
			seasonMgr.OnStatus(SeasonStatus.None);
			MessageUI.Active(911211, 5, true, true, null, false);
			AppScene.Load(SceneType.MainMenuScene);
			return;
		}

		if (currentMode == Mode.MatchTime) {
            matchStart.Apply(scene);
		}

		// UI
		seasonMainUI = sceneUI.ActiveSeasonMainUI();
		if (seasonMainUI != null)
		{
            seasonMainUI.ActiveMainTab(this, Page.MainInfo);
            // The single onMatchStart callback is bound to a mode-specific handler, so the start
            // button's meaning depends on the mode computed above.
            switch (currentMode) {
                case Mode.MatchTime: seasonMainUI.onMatchStart = OnStartMatchTime; break;
                case Mode.BreakTime: seasonMainUI.onMatchStart = OnStartBreakTime; break;
                case Mode.HRDerby: seasonMainUI.onMatchStart = OnStartHRDerby; break;
                case Mode.AllStar: seasonMainUI.onMatchStart = OnStartAllStar; break;
                case Mode.Result: seasonMainUI.onMatchStart = OnStartResult; break;
            }
            seasonMainUI.onSeasonExit = OnSeasonExit;
            seasonMainUI.onSeasonProgressInfo = OnSeasonProgressInfo;
			seasonMainUI.onRosterChange = OnClickRosterChange;
            seasonMainUI.onRecoveryCondition = OnRecoveryCondition;
            seasonMainUI.onRecoveryStamina = OnRecoveryStamina;
            seasonMainUI.onSeasonExitTimeEnd = OnSeasonExitTimeEnd;

            // Forced so the page is rebuilt even when currentPage still holds MainInfo from an
            // earlier visit.
            OnChangePage(Page.MainInfo, true);
		}

		// Break time is switched off in every other mode, so the auto start check in Execute can
		// only fire in BreakTime mode.
		if (currentMode != Mode.BreakTime) {
			seasonMgr.OnPlayBreakTime(false);
		}

		// Main info is refreshed when the lineup view closes, and Exit removes this same key.
		RefreshUI.Register("MainInfoRefresh", RefreshType.Season_LineupView_Close, RefreshMainInfo, false);

	    SeasonMacroBlocker.OnActive(true);

        if (currentMode == Mode.MatchTime)
        {
            SeasonMacroBlocker.OnVerify(delegate() { });
        }

		seasonMgr.isOpenRoster = false;
	}
	public override void Execute()
	{
		// auto-trigger
		if (currentMode == Mode.BreakTime && seasonMgr.isPlayBreakTime && !isBreakAction) {
			isBreakAction = true;
			MessageUI.Active(911209, SystemDefine.SeasonAutoStartDelay, true, false, OnStartBreakTimeEx, false);
		}

		SeasonMacroBlocker.OnAction();

		base.Execute();
	}
	public override void Exit()
	{
		// The reference is dropped before the UI is deactivated, so RefreshMainInfo does nothing
		// after exit.
		seasonMainUI = null;
		sceneUI.InactiveSeasonMainUI();
		isBreakAction = false;
	    matchStart.Clear();

        RefreshUI.Remove("MainInfoRefresh");
	    SeasonMacroBlocker.OnActive(false);

		base.Exit();
	}
	/// <summary>
	/// Returning true consumes the back press; the Result screen shows a message instead of
	/// leaving.
	/// </summary>
	public override bool OnBack()
	{
	    SeasonMacroBlocker.OnActive(false);

        if (currentMode == Mode.Result) {
			MessageUI.Active(910978, -1, true);
            return true;
        }

		return false;
	}
	//===================================================================
    // 페이지 변경
	//===================================================================
	public void OnChangePage(Page page, bool forced = false)
    {
        if (currentPage == page && !forced) {
            return;
        }

        currentPage = page;

        switch (page) {
            case Page.MainInfo: seasonMainUI.ActiveMainInfoPage(this, currentMode); break;
            case Page.Record: seasonMainUI.ActiveMainRecordPage(this); break;
            case Page.Mission: seasonMainUI.ActiveMainMissionPage(this); break;
        }
    }
    //===================================================================
    // heleper function
    //===================================================================
    Mode GetCurrentMode(SeasonManager sMgr)
    {
		// The order sets priority: pennant result, then home run derby, then all-star, then a
		// pending user match, then plain pennant race. For example, a pennant race with a pending
		// user match gives MatchTime rather than BreakTime.
		if (sMgr.seriesType == SeasonSeries.PennantResult) {
            return Mode.Result;
		} else if (sMgr.isPlayHRDerby) {
			return Mode.HRDerby;
		} else if (sMgr.isPlayAllStar) {
			return Mode.AllStar;
		} else if (sMgr.GetUserMatchPlay() != null) {
            return Mode.MatchTime;
        } else if (sMgr.seriesType == SeasonSeries.PennantRace) {
            return Mode.BreakTime;
        }

        Debug.LogErrorFormat("[SEASON] scene status error : {0}, {1}", sMgr.seriesType, sMgr.status);
        App.Utility.Assert(false);
        return Mode.None;
    }
    //===================================================================
    // events - Start
    //===================================================================
    private void OnStartMatchTime()
    {
        App.Utility.Assert(null != seasonMgr.GetUserMatchPlay());

        // A match waiting to start opens the play selection box; otherwise an unfinished match
        // exists and the user is asked whether to continue it.
        if (seasonMgr.seasonInfo.isMatchWaiting)
        {
			SeasonMatchPlaySelectBoxUI.Open(OnMatchStart);
        }
        else
        {
			MessageBoxUI.Open(MsgType.OkCancel, this.OnMatchContinue, NotiType.Question, 911062, 911063); // 경기 이어하기 확인, 진행하지 않은 경기가 남아있습니다. 경기를 이어하시겠습니까?
        }
    }
    private void OnStartBreakTime()
    {
        App.Utility.Assert(null == seasonMgr.GetUserMatchPlay());

        // Outside a pennant race the assert flags the state, and break time is still started as if
        // OK was pressed.
        if (seasonMgr.isPennantRace) {
			MessageBoxUI.Open(MsgType.OkCancel, this.OnMatchBreakTime, NotiType.Notification, 911064, 911065);
        } else {
            App.Utility.Assert(false);
            OnMatchBreakTime(MsgID.Ok);
        }
    }
	private void OnStartBreakTimeEx()
	{		
		sceneMgr.ChangeState(Type.MatchFinish);
	}
	private void OnStartHRDerby()
	{
		App.Utility.Assert(seasonMgr.isPlayHRDerby);

		// Without valid derby data, the info request is sent first. With valid data, an unfinished
		// derby opens and a finished one moves to the derby finish state.
		if (!seasonMgr.isValidHRDerby) {
            sceneProtocol.OnSend_R_SEASON_HRDERBY_INFO();
        } else if (!seasonMgr.hrDerbyMgr.info.isEnding) {
			scene.OnHRDerbyOpen();
		} else {
			seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
			sceneMgr.ChangeState(Type.HRDerbyFinish);
		}
	}
	private void OnStartAllStar()
	{
		App.Utility.Assert(seasonMgr.isPlayAllStar);
		if(seasonInfo.isMatchWaiting)
		{
			// If the all-star teams can't be applied, the all-star break handler runs instead of
			// the game state.
			if(seasonMgr.ApplyAllStarTeams())
			{
				// 올스타 경기 팀 적용 완료
				sceneMgr.ChangeState(Type.AllStarGame); 
			}
			else
			{
				// 올스타 경기 팀 적용 실패
				scene.OnAllStarBreak();
			}
		}
		else
		{
			MessageBoxUI.Open(MsgType.OkCancel, this.OnMatchContinue, NotiType.Question, 911062, 911063); // 경기 이어하기 확인, 진행하지 않은 경기가 남아있습니다. 경기를 이어하시겠습니까?
		}
	}

    private void OnStartResult()
    {
        App.Utility.Assert(SeasonSeries.PennantResult == seasonMgr.seriesType);
        sceneProtocol.OnSend_R_SEASON_REWARD();
    }
    //===================================================================
    // events - messages
    //===================================================================
    void OnMatchStart(MsgID id)
    {
		if(id == MsgID.Ok)
		{			
			// The roster check only runs once the macro blocker verify step calls back.
			SeasonMacroBlocker.OnVerify(delegate() {
                if (matchStart != null) {
                    matchStart.OnCheckPlayerRecharter();            
                }
            });
		}
    }
	private void OnMatchContinue(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			sceneProtocol.OnSend_R_SEASON_ONGAME_LOAD();
		}
	}
    private void OnMatchBreakTime(MsgID id)
    {
		if (id == MsgID.Ok)
            seasonMgr.OnPlayBreakTime(true);
    }
    private void OnSeasonExit()
    {
		// The parameterless overload opens the confirmation; the MsgID overload below sends the
		// exit request.
		MessageBoxUI.Open(MsgType.OkCancel, this.OnSeasonExit, NotiType.Alert, 911502, 911626);	// 갑작스러운 리그 종료, 현재 시즌을 리그 종료하시겠습니까?
    }
    private void OnSeasonExit(MsgID id)
    {
		if (id == MsgID.Ok)
			sceneProtocol.OnSend_R_SEASON_EXIT(0);
    }
    //-------------------------------------------------------------------	
    private void OnSeasonExitTimeEnd()
    {
        sceneProtocol.OnSend_R_SEASON_EXIT(1);
    }
    //-------------------------------------------------------------------
    private void OnSeasonProgressInfo()
    {		
		// A schedule that is no longer valid for the current round and series is requested again
		// from the server; otherwise the progress box opens with the schedule already held.
		bool isPRS = seasonMgr.seriesType == SeasonSeries.PennantResult ? true : false;

		// NOTE : 시즌 스케줄표 최신화 필요여부
		if (seasonMgr.isPennantRace && seasonMgr.pennantRace.matchSchedule != null && !(seasonMgr.pennantRace.matchSchedule.IsValid(seasonMgr.roundNumber, isPRS)))  // 라운드 넘버가 변경되었음(필요경우: 순위 변경으로 인한 정규시즌을 갱신했을 때)
		{
			sceneProtocol.OnSend_R_SEASON_ROUND();
		}
		else
		{
			RefreshMatchSchduleUI();
		}
    }
	//-------------------------------------------------------------------
	private void OnClickRosterChange(int roster)
	{
		// Picking the roster already in play, or one that rosterMgr says is not valid, ends here
		// with no prompt.
		if (seasonMgr.matchDataMgr.playRoster == roster)
			return;
		
		if (!rosterMgr.IsValidRoster(roster))
			return;	// 로스터 없음
		
		selPlayRoster = roster;
		MessageBoxUI.Open(MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151);	// 로스터 변경, 선택한 로스터로 출전 명단을 변경하시겠습니까?
	}
	private void OnApplyPlayRoster(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			// The roster is applied to the season manager and the match data, then the user's team
			// is rebuilt before the main info redraws with it.
			seasonMgr.ApplyPlayRoster(selPlayRoster);
            seasonMgr.matchDataMgr.SetPlayRoster(selPlayRoster);    // for new season
            TeamFactory.RebuildSeasonMyTeam(seasonMgr.matchDataMgr);
			RefreshMainInfo();
		}
	}	
    //===================================================================
    // public - UI
    //===================================================================
    void RefreshMainInfo()
    {
		if (seasonMainUI != null)
		{
			seasonMainUI.RefreshMainInfo(seasonMgr);
		}
    }
	public bool RefreshMatchSchduleUI()
	{
		var seasonUI = SeasonProgressBoxUI.Open();
		seasonUI.onSeasonExit = OnSeasonExit;
		return true;
	}
    public void RefreshSeasonMissionUI()
    {
        if (seasonMainUI != null) {
            seasonMainUI.ActiveMainMissionPage(this);
        }
    }

    private void OnRecoveryCondition(List<int> uIDs, int itemID)
    {
        // Clicking OK with a player already in the best condition shows message 911193 and sends
        // no request.
        MessageBoxUI.Open(MsgType.OkCancel, delegate (MsgID id)
        {
            if (id == MsgID.Ok) {
                if (!CheckPlayerCondition(uIDs))
                    MessageUI.Active(911193, 2f, true);
                else
                    sceneProtocol.OnSend_R_SEASON_CONDITION(itemID, uIDs);
            }
        }, NotiType.Question, 911189, 911190);
    }
    /// <summary>
    /// Returns false as soon as any listed player is in the Best condition. For example, one Normal
    /// player and one Best player gives false. An empty list gives true.
    /// </summary>
    private bool CheckPlayerCondition(List<int> uIDs)
    {
        bool result = true;
        for (int i = 0; i < uIDs.Count; ++i) {
            var player = Utility.FindPlayerCard(uIDs[i]);
            if (player.condition == ConditionState.Best) {
                result = false;
                break;
            }
        }
        return result;
    }

    private void OnRecoveryStamina(List<int> uIDs, int itemID)
    {
        MessageBoxUI.Open(MsgType.OkCancel, delegate (MsgID id)
        {
            if (id == MsgID.Ok) {
                if (!CheckPlayerStamina(uIDs))
                    MessageUI.Active(911194, 2f, true);
                else
                    sceneProtocol.OnSend_R_SEASON_STAMINA(itemID, uIDs);
            }
        }, NotiType.Question, 911191, 911192);
    }
    /// <summary>
    /// A stamina rate above 0.99999 counts as full, so rates of 0.5 and 1.0 give false. Players not
    /// found are skipped, and an empty list gives true.
    /// </summary>
    private bool CheckPlayerStamina(List<int> uIDs)
    {
        for (int i = 0; i < uIDs.Count; ++i) {
            var player = Utility.FindPlayerCard(uIDs[i]);
            if (player != null && 0.99999f < player.staminaRate)
                return false;
        }
        return true;
    }
}
