/*
 * Owns the gameplay scene's UI panels, kept in base-class slots indexed by the UI enum, and a
 * GameStateUI that passes state callbacks to every panel registered with it. Init sizes the slots
 * and creates GameStateUI; Clear tears GameStateUI down before base.Clear. Each Active method
 * loads a panel from a resource path, registers it with gameStateUI and, for some panels, wires
 * callbacks on gameInterface or on menu panels. The DeActive methods fetch a stadium panel,
 * destroy it and unregister it. CreateModuleUI maps each play module type to a module UI bound to
 * this manager, and the IGameStateUI methods forward to gameStateUI.
 */
using UnityEngine;
using Net;
using Match;

public class GamePlaySceneUI : UIManager, IGameStateUI
{
    /// <summary>
    /// Each value is a slot index for At and Active. Max must stay last because Init sizes the slot
    /// array by it: with nineteen panels, Max is 19.
    /// </summary>
    public enum UI
	{
		GamePlay,
		ActionPlay,
		SimulPlay,
		VersusPlay,
		BatterControl,
		RunnerControl,
		PitcherControl, 
		DefenderControl,
		TurnVersusPlay,
		HRModePlay,
		HRDerbyPlay,
		WatchAction,
		WatchSimul, 
		StadiumDisplay, 
		StadiumTime,
		StadiumHR, 
		StadiumLensFlare_Day, 
		StadiumLensFlare_Night, 
		WatchPitchZoneUI,
		Max,
	}
	/// <summary>
	/// Null before Init and after Clear. The state forwarders check for null, so they do nothing
	/// outside that window.
	/// </summary>
	public GameStateUI gameStateUI { get; private set; }
	public GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	public DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	public GameInterface gameInterface { get { return gameMgr.gameInterface; } }
	public Team defenseTeam { get { return gameMgr.defenseTeam; } }
	public Team attackTeam { get { return gameMgr.attackTeam; } }

	/// <summary>
	/// Uses AppScene.scene when the current scene type is GamePlayScene and searches the loaded
	/// objects otherwise. Either path can yield null.
	/// </summary>
	public GamePlayScene gamePlayScene { get { return (SceneType.GamePlayScene == AppScene.sceneType ? AppScene.scene as GamePlayScene : GameObject.FindObjectOfType<GamePlayScene>()); } }
	/// <summary>
	/// Null when no gameplay scene can be found.
	/// </summary>
	public GamePlaySceneProtocol sceneProtocol { get { return (gamePlayScene != null ? gamePlayScene.sceneProtocol : null); } }


	/// <summary>
	/// Each getter returns whatever the base class holds in that slot. Only some slots have a typed
	/// getter.
	/// </summary>
	public MatchGamePlayUI uiGamePlay { get { return At<MatchGamePlayUI>((int)UI.GamePlay); } }
	public MatchActionPlayUI uiActionPlay { get { return At<MatchActionPlayUI>((int)UI.ActionPlay); } }
	public MatchPitcherUI uiPitcherCtrl { get { return At<MatchPitcherUI>((int)UI.PitcherControl); } }
	public MatchBatterUI uiBatterCtrl { get { return At<MatchBatterUI>((int)UI.BatterControl); } }
	public MatchDefenderUI uiDefenderCtrl { get { return At<MatchDefenderUI>((int)UI.DefenderControl); } }
	public MatchRunnerUI uiRunnerCtrl { get { return At<MatchRunnerUI>((int)UI.RunnerControl); } }
	public GameTurnVersusPlayUI uiTurnVersus { get{ return At<GameTurnVersusPlayUI>((int)UI.TurnVersusPlay); } }
	public GameHRModePlayUI uiHRMode { get{ return At<GameHRModePlayUI>((int)UI.HRModePlay); } }
	public GameHRDerbyPlayUI uiHRDerby { get{ return At<GameHRDerbyPlayUI>((int)UI.HRDerbyPlay); } }
	public WatchActionUI uiWatchAction { get{ return At<WatchActionUI>((int)UI.WatchAction); } }
	public WatchSimulUI uiWatchSimul { get{ return At<WatchSimulUI>((int)UI.WatchSimul); } }



	public override void Init()
	{
		// Slots are sized before base.Init runs, and GameStateUI is created after it.
		NewBases((int)UI.Max);
		base.Init();
		gameStateUI = new GameStateUI();

		GameUISetting.Initialize();
	}

	public override void Clear()
	{
		// A second Clear skips this block because gameStateUI is already null.
		if(gameStateUI != null)
		{
			gameStateUI.Clear();
			gameStateUI = null;
		}

		base.Clear();
	}

	/// <summary>
	/// Returns null for any module type not listed, so callers must handle null.
	/// </summary>
	public ModuleUI CreateModuleUI(PlayModuleType type)
	{
		switch(type)
		{
		case PlayModuleType.Single:
			return new SinglePlayModuleUI(this);
		case PlayModuleType.SingleView:
			return new SingleViewPlayModuleUI(this);
		case PlayModuleType.SingleAI:
			return new SingleAIPlayModuleUI(this);
		case PlayModuleType.Network:
			return new NetPlayModuleUI(this);
		case PlayModuleType.NetworkView:
			return new NetViewPlayModuleUI(this);
		case PlayModuleType.NetworkAI:
			return new NetAIPlayModuleUI(this);
		case PlayModuleType.TurnVersus:
			return new TurnVersusPlayModuleUI(this);
		case PlayModuleType.HomerunMode:
			return new HomerunModeModuleUI(this);
		case PlayModuleType.HomerunDerby:
			return new HomerunDerbyModuleUI(this);
		case PlayModuleType.Tutorial:
			return new TutorialModeulUI(this);
		case PlayModuleType.ClubOccupy:
			return new ClubOccupyPlayModuleUI(this);
		case PlayModuleType.ClubOccupyView:
			return new ClubOccupyViewModuleUI(this);
		case PlayModuleType.ClubOccupyAI:
			return new ClubOccupyAIModuleUI(this);
		case PlayModuleType.WatchAction:
			return new WatchActioModuleUI(this);
		case PlayModuleType.WatchSimul:
			return new WatchSimulModuleUI(this);			
		default:
			return null;
		}
	}
		
	public void ActiveGamePlayUI()
	{
		MatchGamePlayUI ui = Active<MatchGamePlayUI>((int)UI.GamePlay, new UIResc("GamePlay/GamePlayUI"));
		if(ui != null)
		{
			// The game panel's timer callback opens the action panel's pause popup through OnTime.
			ui.onTime = OnTime;
			gameStateUI.Add(ui);
		}
	}
	public void ActiveActionPlayUI()
	{
		MatchActionPlayUI ui = Active<MatchActionPlayUI>((int)UI.ActionPlay, new UIResc("GamePlay/ActionPlayUI"));
		if(ui != null) gameStateUI.Add(ui);
	}
	public void ActiveSimulPlayUI()
	{
		MatchSimulPlayUI ui = Active<MatchSimulPlayUI>((int)UI.SimulPlay, new UIResc("GamePlay/SimulPlayUI"));
		if(ui != null) gameStateUI.Add(ui);
	}
	public void ActiveVersusPlayUI()
	{
		GameVersusPlayUI ui = Active<GameVersusPlayUI>((int)UI.VersusPlay, new UIResc("GamePlay/VersusPlayUI"));
		if(ui != null) gameStateUI.Add(ui);
	}
	public void ActiveBatterControl()
	{
		MatchBatterUI ui = Active<MatchBatterUI>((int)UI.BatterControl,new UIResc("GamePlay/BatterUI"));
		if(ui != null)
		{
			gameStateUI.Add(ui);
			// The batter panel follows strike-zone resizes. The pitcher panel below also receives
			// OnPitch.
			gameInterface.AttachDelegate("OnResizeStrikeZone", ui.OnCamChange);
		}
	}
	public void ActiveRunnerControl()
	{
		MatchRunnerUI ui = Active<MatchRunnerUI>((int)UI.RunnerControl,new UIResc("GamePlay/RunnerUI"));
		if(ui != null) gameStateUI.Add(ui);
	}
	public void ActivePitcherControl()
	{
		MatchPitcherUI ui = Active<MatchPitcherUI>((int)UI.PitcherControl, new UIResc("GamePlay/PitcherUI"));
		if(ui != null)
		{
			gameStateUI.Add(ui);

			gameInterface.AddDelegate("OnPitch", ui.OnPitch);
			gameInterface.AttachDelegate("OnResizeStrikeZone", ui.OnCamChange);
		}
	}
	public void ActiveDefenderControl()
	{
		MatchDefenderUI ui = Active<MatchDefenderUI>((int)UI.DefenderControl, new UIResc("GamePlay/DefenderUI"));
		if(ui != null)gameStateUI.Add(ui);
	}
	public void ActiveTurnVersusPlayUI()
	{
		GameTurnVersusPlayUI ui = Active<GameTurnVersusPlayUI>((int)UI.TurnVersusPlay, new UIResc("GamePlay/TurnVersusPlayUI"));
		if(ui != null) gameStateUI.Add(ui);
	}
	public void ActiveHRModePlayUI()
	{
		GameHRModePlayUI ui = Active<GameHRModePlayUI>((int)UI.HRModePlay, new UIResc("GamePlay/HRModePlayUI"));
		if(ui != null) gameStateUI.Add(ui);
	}
	public void ActiveHRDerbyPlayUI()
	{
		GameHRDerbyPlayUI ui = Active<GameHRDerbyPlayUI>((int)UI.HRDerbyPlay, new UIResc("GamePlay/HRDerbyPlayUI"));
		if(ui != null) gameStateUI.Add(ui);
	}
	public void ActiveWatchActionUI()
	{
		WatchActionUI ui = Active<WatchActionUI>((int)UI.WatchAction, new UIResc("Watch/WatcherActionUI"));
		if(ui != null) gameStateUI.Add(ui);
	}
	public void ActiveWatchSimulUI()
	{
		WatchSimulUI ui = Active<WatchSimulUI>((int)UI.WatchSimul, new UIResc("Watch/WatchSimulUI"));
		if(ui != null) gameStateUI.Add(ui);
	}
	/// <summary>
	/// Menu callbacks are wired only on the action-play and watch-action panels that already exist,
	/// so those should be activated first. The ball display and the previous ball data are reset
	/// before the panel is registered.
	/// </summary>
	public void ActiveWatchPitchZoneUI()
	{
		WatchPitchZoneGroupUI ui = Active<WatchPitchZoneGroupUI>((int)UI.WatchPitchZoneUI, new UIResc("Watch/WatchPitchZoneGroupUI"));
		if(ui != null)
		{
			if(null != uiActionPlay)
			{
				uiActionPlay.gameMenuUI.onClickPitchZone = ui.OnButtonActive;
				uiActionPlay.gameMenuUI.onSwitchPitchCam = ui.OnSwitch;
			}
			if(null != uiWatchAction)
			{
				uiWatchAction.gameMenuUI.onClickPitchZone = ui.OnButtonActive;
				uiWatchAction.gameMenuUI.onSwitchPitchCam = ui.OnSwitch;
			}
			ui.ResetBall();
			gameMgr.gameInfo.prvBallDataReset();
			gameStateUI.Add(ui);
		}
	}
    public void ActiveStadiumDisplayUI()
    {
        // Skips activation when the stadium manager or its data is missing, when displayPath is
        // "0", or when graphics quality is Low. The || checks run left to right, so a null is
        // caught before displayPath is read.
        if (gameMgr.stadiumMgr == null || gameMgr.stadiumMgr.stadiumData == null || gameMgr.stadiumMgr.stadiumData.displayPath.Equals("0"))
            return;

        if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
            return;
        
        StadiumDisplayUI ui = Active<StadiumDisplayUI>((int)UI.StadiumDisplay, new UIResc(gameMgr.stadiumMgr.stadiumData.displayPath), Match.Instance.gameMgr.stadiumMgr.stadium);
        if (ui != null)
            gameStateUI.Add(ui);
    }
	public void ActiveStadiumTimeUI()
	{
		// 경기장 경로가 0일 경우 활성화시키지 않음
		if (gameMgr.stadiumMgr == null || gameMgr.stadiumMgr.stadiumData == null || gameMgr.stadiumMgr.stadiumData.timePath.Equals("0"))
			return;

		// Low graphics quality skips the time panel, as it does the display panel.
		if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
			return;

		StadiumTimeUI ui = Active<StadiumTimeUI>((int)UI.StadiumTime, new UIResc(gameMgr.stadiumMgr.stadiumData.timePath), Match.Instance.gameMgr.stadiumMgr.stadium);
		if(ui != null) 
			gameStateUI.Add(ui);
	}
	public void ActiveStadiumHRUI()
	{
		// Unlike the display and time panels, this method reads stadiumData.displayPath with no
		// null, "0" or quality checks. stadiumMgr and stadiumData must therefore be set before it
		// is called. The panel's Set handler is attached for OnStadiumHR.
		StadiumHRUI ui = Active<StadiumHRUI>((int)UI.StadiumHR, new UIResc(gameMgr.stadiumMgr.stadiumData.displayPath), Match.Instance.gameMgr.stadiumMgr.stadium);
		if(ui != null)
		{
			gameStateUI.Add(ui);
			gameInterface.AddDelegate("OnStadiumHR", ui.Set);
		}
	}


	public void DeActiveStadiumDisplayUI()
	{
		// Only the "0" path is checked here, so stadiumMgr and stadiumData must be non-null.
		if (gameMgr.stadiumMgr.stadiumData.displayPath.Equals("0"))
			return;

		// The panel is fetched through Active with extra flags, destroyed at once and then removed
		// from gameStateUI.
		StadiumDisplayUI ui = Active<StadiumDisplayUI>((int)UI.StadiumDisplay, new UIResc(gameMgr.stadiumMgr.stadiumData.displayPath, false), Match.Instance.gameMgr.stadiumMgr.stadium, true, false);
		if (ui != null)
		{
			GameObject.DestroyImmediate(ui.gameObject);
			gameStateUI.Del(ui);
		}
	}
	public void DeActiveStadiumTimeUI()
	{
		// 경기장 타임 존재하지 않을 경우 null 체크 실패(StadiumTime,1, 0) 추가로 인한 원상복구(일단 살펴봄)
		if (gameMgr.stadiumMgr.stadiumData.timePath.Equals("0"))
			return;
		
		StadiumTimeUI ui = Active<StadiumTimeUI>((int)UI.StadiumTime, new UIResc(gameMgr.stadiumMgr.stadiumData.timePath, false), Match.Instance.gameMgr.stadiumMgr.stadium, true, false);
		if(ui != null)
		{
			GameObject.DestroyImmediate(ui.gameObject);
			gameStateUI.Del(ui);
		}
	}

	private void OnTime()
	{
		// Does nothing unless both the action panel and its pause popup exist.
		if(null != uiActionPlay && null != uiActionPlay.pausePopupUI)
			uiActionPlay.pausePopupUI.SetActive(true);
	}
	private void OnChangePlayer()
	{
	}

	//IGAmeStateUI
	public void OnEnter(StateType state)
	{
		// Each state callback is forwarded only while gameStateUI exists.
		if(gameStateUI != null) gameStateUI.OnEnter(state);
	}

	public void OnUpdate(StateType state)
	{
		if(gameStateUI != null)gameStateUI.OnUpdate(state);
	}

	public void OnExit(StateType state)
	{
		if(gameStateUI != null)gameStateUI.OnExit(state);
	}

	public void OnModuleChange(PlayModuleType module)
	{
		;
	}
}
