/*
 * Runs the Unity scene that hosts a match, from loading through play to leaving for the next
 * scene. Start registers the scene with AppScene, hides the menu UI and calls Initialize, which
 * builds the protocol, the UI and a GameLoadScene. While that load scene exists, Update only
 * drives it and FixedUpdate does nothing. Once OnLoadFinish clears it, both frame callbacks
 * forward to Match.Instance, and any exception is logged and shown in a message box. Handlers
 * registered on the game interface route player changes, game end and exit to the right scene for
 * the play module. Destroy releases the UI, input and Match.Instance.
 */
using System.Threading;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


using Match;
using Manage;

public class GamePlayScene : MonoBehaviour, IScene
{
	// Controller Reference
	public GamePlaySceneProtocol         sceneProtocol{ get; private set; }
	                                     
	// GUI Reference                     
	public GamePlaySceneUI               sceneUI      { get; private set; }
	
	// Utility Reference
	public GameLoadScene                 loadScene    { get; private set; }
	
	// Instance Reference
	public DataManager dataMgr {
		// Neither manager is cached here; each access reads the current Match.Instance.
		get { return Match.Instance.dataMgr; }
	}

	public GameManager gameMgr {
		get { return Match.Instance.gameMgr; }
	}

	//*********************************************************************************
	// Control (Unity MonoBehaviour)
	//*********************************************************************************
#region Unity Control
	void Start ()
	{
		// Pushed onto AppScene before any setup runs.
		AppScene.Push(this);

		// -1 is Unity's SleepTimeout.NeverSleep, so the display stays on during play.
		Screen.sleepTimeout = -1;
		MainTopUI.Active(false, -1);
		MainBottomUI.InActive();
		GuideViewUI.Close();

		Initialize();			
	}
	
	void OnDestroy() {
		Destroy();
	}

	void Update ()
	{
		// Execute may end loading by calling OnLoadFinish, which nulls loadScene. The second check
		// lets the match update start on the same frame the load finishes, instead of waiting one
		// more frame.
		if(null != loadScene) {
			loadScene.Execute();
			if (null != loadScene)
				return;
		}

		// GameGlobal.timeScale keeps the last nonzero scale. If the game runs at 1.0 and is then
		// paused to 0, it still holds 1.0, which OnGameExit restores.
		try {
			// CourtMessage Timer Sync.
			if (Time.timeScale > 0)
				GameGlobal.timeScale = Time.timeScale;

			Match.Instance.Update();
		}
		catch (System.Exception exp) {
			// The exception is caught per frame, so the next frame runs Match.Instance.Update
			// again.
			Debug.LogError(exp.ToString());
			Singleton<GameGlobal>.Inst.LogFile(exp.ToString());

			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, "Exception", new ExceptionParser(exp).ToString());
		}
	}

	void FixedUpdate ()
	{
		// FixedUpdate never drives the load scene itself; it only waits until Update's loading has
		// finished.
		if(null != loadScene) {
			return;
		}

		try { Match.Instance.FixedUpdate(); }
		catch (System.Exception exp) {
			Debug.LogError(exp.ToString());
			Singleton<GameGlobal>.Inst.LogFile(exp.ToString());

			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, "Exception", new ExceptionParser(exp).ToString());
		}
	}

	void OnDrawGizmos() {
	}

	void OnApplicationPause(bool pauseStatus) {
		// Unity calls this with true when the app is suspended and false when it resumes.
		Debug.Log(string.Format("GamePlayScene::OnApplicationPause arg : {0}", pauseStatus));

		MessageUI.Break();

		OnPauseEvent(pauseStatus);
	}

	void OnPauseEvent(bool isPause) {
		// For local, tutorial and homerun games the match is paused on both suspend and resume,
		// because isPause is not checked here. Network games are handled by OnPause instead.
		if (gameMgr.isLocalGame || gameMgr.isTutorial || gameMgr.isHomerun) {
			Match.Instance.gameMgr.gameInterface.OnGamePause();
		}

		// On resume of a local game, a running AutoPlayer is stopped.
		if (!isPause) {
			if(gameMgr.isLocalGame) {
				if (Singleton<Season.AutoPlayer>.Inst.isPlaying) {
					Singleton<Season.AutoPlayer>.Inst.Break();
				}
			}
		}
	}
#endregion

	//*********************************************************************************
	// Global Event
	//*********************************************************************************
#region Gloval Scene Event
	public bool OnBack() {
		// Network games pass the mode and module to OnGameExit in the order the OnGameExit handler
		// reads its args. Other games only pause.
		if(gameMgr.isNetworkGame) {
			gameMgr.gameInterface.OnGameExit(Match.Instance.gameMode, gameMgr.curModuleType);
		}
		else {
			// Stopping before playing restarts the CallTime sound rather than layering a second
			// copy.
			gameMgr.gameSound.StopSound(EffectSoundType.CallTime);
			gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);

			gameMgr.gameInterface.OnGamePause();
		}

		// Always reports the back press as handled.
		return true;
	}

	public bool OnMove(int subScene) {
		return true;
	}
#endregion

	//*********************************************************************************
	// Initialize
	//*********************************************************************************
#region Initialize
	bool Initialize() {
		// App-wide services are set up here only while AppData is not yet valid.
		if(false == AppData.isValid) {
			AppConfig.Setting();
			AppString.Initialize();
			AppSound.Initialize(gameObject);
			AppData.Initialize();

			Singleton<NetworkManager>.Inst.Initialize();
		}

		Singleton<GameGlobal>.Inst.Initialize();

		// Controller
		sceneProtocol = new GamePlaySceneProtocol();
		if(false == sceneProtocol.Initialize(this)) {
		}

		// UI
		sceneUI = MainUI.ActiveUI<GamePlaySceneUI>(UI.GamePlayScene, new UIResc("GamePlay/GamePlaySceneUI"));
		if(null != sceneUI) {
		}

		// Created last so that Update and FixedUpdate stay gated until OnLoadFinish.
		loadScene = new GameLoadScene(this);
		loadScene.Enter();

		ApplyContentsEvent();

		// Camera
		MainUI.ApplyCameraClear(CameraClearFlags.Depth);

		return true;
	}

	/// <summary>
	/// Break is used because teardown may happen while loading is still in progress.
	/// </summary>
	void Destroy() {
		if(null != loadScene) {
			loadScene.Break();
			loadScene = null;
		}

		if(null != sceneProtocol) {
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}

		if(null != sceneUI) {
			sceneUI = null;
			MainUI.CleanUIs();
		}

		if(MainUI.IsActiveUI(UI.MessageBox)) {
			MainUI.InactiveUI<MessageBoxUI>(UI.MessageBox);
		}

		// Touches still held at teardown are removed from UICamera so they do not carry into the
		// next scene.
		for(int idx = 0; idx < Input.touchCount; ++idx) {
			UICamera.RemoveTouch(Input.GetTouch(idx).fingerId);
		}

		// Reset / Clear Match Instance
		Match.Instance.Destroy();

		// Reverts the Depth clear set in Initialize.
		MainUI.ApplyCameraClear(CameraClearFlags.SolidColor);
		
		AssetLoader.UnloadUnstaticBundle();
		Resources.UnloadUnusedAssets();

		// Clears the pause handler that OnLoadFinish installs for network games.
		AppMaster.SetPauseEvent(null);
	}
#endregion

	//*********************************************************************************
	// Contents Event
	//*********************************************************************************
#region Contents Event
	void ApplyContentsEvent() {
		// These names are the events this scene answers; each handler takes params object[].
		gameMgr.gameInterface.AddDelegate("OnPlayerChange", OnPlayerChange);
		gameMgr.gameInterface.AddDelegate("OnGameEnd",      OnGameEnd);
		gameMgr.gameInterface.AddDelegate("OnGameExit",     OnGameExit);
	}

	public void OnLoadFinish() {
        // The null check makes repeat calls no-ops.
        if (loadScene != null) {
			loadScene.Exit();
			loadScene = null;

			if (gameMgr.isNetworkGame) {
				// Only network games get the AppMaster pause handler.
				AppMaster.SetPauseEvent(OnPause);
			}
		}
	}

	void OnPause() {
		// Leaves only when the user is playing a manual game, not watching, and the synced player
		// state is Play. It disconnects, resets versus status and returns to the main menu with a
		// resume message.
		if(gameMgr.isManualGame && false == gameMgr.isWatch && true == gameMgr.isSyncPlayerState(MatchPlayerStatus.Play)) {
			Match.Instance.matchProtocol.netMgr.Disconnect(SERVER_TYPE.ASERVER);
			Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.None);

			AppScene.Load(SceneType.MainMenuScene, true);
			AppMaster.SetResumeMessage(910352);
		}
	}

	//*********************************************************************************
	// Back Button Event ( 경기장 씬으로 변경 )
	//*********************************************************************************
	void OnGameExit(params object[] args) {
		// Expects args[0] as GameMode and args[1] as PlayModuleType. With null or fewer than two
		// args it logs and returns.
		if (null == args || 2 > args.Length) {
			Debug.LogError("[ GAME END ] NOT Parameter !!");
			return;
		}

		GameMode        gameMode = (GameMode)       args[0];
		PlayModuleType   module = (PlayModuleType)  args[1];

		Debug.LogFormat("[ GAME END ] GameMode({0}), PlayModule({1})", gameMode, module);

		// 메시지 ( 게임을 중단하시겠습니까? )
		int msgidx = 910331;

		// The message index defaults to 910331, or 910341 for Versus and 910342 for HomerunMode.
		// Watching a NetworkView or NetworkAI match overrides it, so a watched Versus match ends
		// up with 972012.
		switch (gameMode) {
		case GameMode.Versus:		msgidx = 910341;		break;
		case GameMode.HomerunMode:	msgidx = 910342;		break;
		}

		if(PlayModuleType.NetworkView == module || PlayModuleType.NetworkAI == module) {
			if(gameMgr.isWatch) {
				msgidx = 972012;
			}
		}

		MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetString(msgidx), false,
			delegate (MsgID msgID) {
				// Only Ok leaves the match; Cancel just closes the box.
				if(MsgID.Ok == msgID) {
					// 게임 종료처리
					gameMgr.gameInfo.isGameStop = false;
					// Restores the scale saved in Update, since a paused game may be running at
					// timeScale 0.
					Time.timeScale = GameGlobal.timeScale;

					switch(module) {
					// AI 상대 리그
					case Match.PlayModuleType.Single :
					case Match.PlayModuleType.SingleAI :
					case Match.PlayModuleType.SingleView : {
						AppScene.Back(true);
						Singleton<UserBase>.Inst.InitPrevExchange();

						// 게임중지 처리
						if (!Singleton<SeasonManager>.Inst.isPlayAllStar) {
							int awayMyTeam = 0;
							// Takes the occupied stadium ID from whichever team is the user's,
							// checking the away team first.
							if (gameMgr.awayTeam.isMyTeam) awayMyTeam = gameMgr.awayTeam.teamInfo.occupyStadiumID;
							else awayMyTeam = gameMgr.homeTeam.teamInfo.occupyStadiumID;

							Log.LogSystem.OnSend_SeasonMatchPause_Log(
								(int)module,
								Singleton<SeasonManager>.Inst.playRoster,
								Singleton<SeasonManager>.Inst.seasonSetInfo.seasonLevel,
								Singleton<SeasonManager>.Inst.seasonSetInfo.seasonYear,
								awayMyTeam,
								Singleton<SeasonManager>.Inst.seasonSetInfo.eventIndex);
						}
						else {
							// Stays 0 when there is no user match play.
							int judge_kprID = 0;
							Season.MatchPlay m = Singleton<SeasonManager>.Inst.GetUserMatchPlay();
							if (m != null) {
								if (Singleton<SeasonManager>.Inst.IsUserTeam(m.awayTeamID)) judge_kprID = m.awayTeamID;
								else judge_kprID = m.homeTeamID;
							}

							Log.LogSystem.OnSend_SeasonAllStarMatchPause_Log(
								(int)module,
								Singleton<SeasonManager>.Inst.playRoster,
								Singleton<SeasonManager>.Inst.seasonSetInfo.seasonLevel,
								Singleton<SeasonManager>.Inst.seasonSetInfo.seasonYear,
								judge_kprID,
								0,
								Singleton<SeasonManager>.Inst.seasonSetInfo.eventIndex);
						}
					}
						break;

					// 대전상대 리그
					case Match.PlayModuleType.Network : 
					case Match.PlayModuleType.NetworkAI :
					case Match.PlayModuleType.NetworkView : {
						// The server is disconnected before going back to the main menu.
						Match.Instance.matchProtocol.netMgr.Disconnect(SERVER_TYPE.ASERVER);
						Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.None);
						AppScene.Load(SceneType.MainMenuScene, true);
					}
						break;

						// 클럽 영지전 리그
					case Match.PlayModuleType.ClubOccupy :
					case Match.PlayModuleType.ClubOccupyAI :
					case Match.PlayModuleType.ClubOccupyView: {
						AppScene.Back(true);
						Singleton<UserBase>.Inst.InitPrevExchange();

						var clubMgr = Singleton<ClubManager>.Inst;
						var occupyMgr = clubMgr.occupyMgr;

						// 중단 로그 전송
						var logInfo = new Net.GProtocol.LogOccupyMatchInfo(clubMgr);

						Log.LogSystem.OnSend_ClubOccupyMatchLoad(
							logInfo.stadiumAreaNo,							// 경기하는 경기장 영지번호
							logInfo.matchClubKey.ToString(),				// 도전 클럽
							logInfo.matchUserkey.ToString(),				// 도전 그룹장
							logInfo.matchRound,								// 도전 라운드
							logInfo.remainOccupyPoint,						// 승리 점령 포인트
							logInfo.matchTeamOverall.ToString(),			// 팀의 overall
							logInfo.useBuff,								// 버프 사용 수
							0,												// 진행 중일 때만 필수
							logInfo.clubKey,								// 본인 클럽
							logInfo.submitStadiumID,						// 방어 경기장
							logInfo.submitTurnCount);						// 방어 턴
					}
						break;

					case Match.PlayModuleType.TurnVersus :
					case Match.PlayModuleType.HomerunDerby : {
						AppScene.Back(true);
					}
						break;

					case Match.PlayModuleType.HomerunMode: {
							Singleton<HomerunManager>.Inst.OnStatus(Homerun.HomerunState.Main);
							AppScene.Load(SceneType.HomerunScene, true);
						}
						break;

					case Match.PlayModuleType.Tutorial: {
							// A tutorial only ends the tutorial here; no scene load follows.
							Singleton<TutorialManager>.Inst.End(TutorialInfoTBL.TYPE.InGame, false);
							break;
						}
					}
				}
			},
			NotiType.Notification
		);
	}

	//*********************************************************************************
	// Game End Event ( 경기장 씬으로 변경 )
	//*********************************************************************************
	void OnGameEnd(params object[] args) {
		// Same argument contract as OnGameExit.
		if (null == args || 2 > args.Length) {
			Debug.LogError("[ GAME END ] NOT Parameter !!");
			return;
		}

		GameMode gameMode = (GameMode)args[0];
		PlayModuleType module = (PlayModuleType)args[1];

		Debug.LogFormat("[ GAME END ] GameMode({0}), PlayModule({1})", gameMode, module);

		// Each module sets its manager's finish status before loading the result scene.
		switch(module) {
		case Match.PlayModuleType.Single : 
		case Match.PlayModuleType.SingleAI:
		case Match.PlayModuleType.SingleView : {
				// 페러다임 씬으로 변경
				Singleton<SeasonManager>.Inst.OnStatus(SeasonStatus.MatchFinish);
				AppScene.Load(SceneType.SeasonScene, false);
			}
			break;

		case Match.PlayModuleType.Network :
		case Match.PlayModuleType.NetworkAI:
		case Match.PlayModuleType.NetworkView : {
				Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.MatchFinish);
				AppScene.Load(SceneType.VersusScene, false);
			}
			break;

		case Match.PlayModuleType.ClubOccupy :
		case Match.PlayModuleType.ClubOccupyAI :
		case Match.PlayModuleType.ClubOccupyView : {
				Singleton<ClubManager>.Inst.OnStatus(ClubSceneState.OccupyMatchFinish);
				AppScene.Load(SceneType.ClubScene, (int)ClubSceneState.OccupyMatchFinish, false);
			}
			break;

		case Match.PlayModuleType.TurnVersus : {
				// Goes to Progress if the game has ended, otherwise back to Main.
				if(gameMgr.gameInfo.IsGameEnd()) {
					AppScene.Load(SceneType.TurnVersusScene, (int)TurnVersusSceneState.Progress, false);
				}
				else {
					AppScene.Load(SceneType.TurnVersusScene, (int)TurnVersusSceneState.Main, false);
				}
			}
			break;

		case Match.PlayModuleType.HomerunDerby : {
				Singleton<SeasonManager>.Inst.OnStatus(SeasonStatus.HRDerbyFinish);
				AppScene.Load(SceneType.SeasonScene, false);
			}
			break;

		case Match.PlayModuleType.HomerunMode : {
				Singleton<HomerunManager>.Inst.OnStatus(Homerun.HomerunState.Result);
				AppScene.Load(SceneType.HomerunScene, false);
			}
			break;

		// The tutorial stays in this scene.
		case Match.PlayModuleType.Tutorial : {
			}
			break;

		// 관전모드
		case PlayModuleType.WatchAction :
		case PlayModuleType.WatchSimul:
			{
				Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.MatchFinish);
				AppScene.Load(SceneType.VersusScene, false);
			}
			break;

		// Unknown modules are logged and the scene does not change.
		default :
			// 처리하지 않음
			Debug.LogErrorFormat("[ GAME END ] NOT Change scene !! : {0}, {1}", gameMode, module);
			break;
		}
	}

	//*********************************************************************************
	// Player Change
	//*********************************************************************************
	void OnPlayerChange(params object[] args) {
		// Needs args[0] to be a List<Match.ChangeData>; any other type makes the cast throw.
		if (null == args || 1 > args.Length) {
			Debug.LogError("[ GAME END ] NOT Parameter !!");
			return;
		}

		List<Match.ChangeData> changeDatas = (List<Match.ChangeData>) args[0];

		Debug.LogFormat("[ PlAYER CHANGE ] List<Match.ChangeData>.Count({0})", changeDatas.Count);

		// Local games hide the change popup and send the changes through GameKeeper, passing
		// whether the away team is the user's.
		if (gameMgr.isLocalGame) {
			if (sceneUI != null && sceneUI.uiActionPlay != null && sceneUI.uiActionPlay.changePlayerUI != null) {
				sceneUI.uiActionPlay.changePlayerUI.SetActive(false);
			}

			Match.GameKeeper.OnSend_INGAME_PLAYER_CHANGE(gameMgr.awayTeam.isMyTeam, changeDatas);
		}
		else {
			// When the opponent is paused, the popup switches to its waiting state. Otherwise the
			// global WaitingUI is shown. Every non-local game then reports completion to the game
			// interface.
			if (gameMgr.isNetworkGame && sceneUI != null && sceneUI.uiActionPlay != null && sceneUI.uiActionPlay.changePlayerUI != null) {
				if(gameMgr.gameInfo.isOtherPause) {
					sceneUI.uiActionPlay.changePlayerUI.ChangeState(MatchPlayerChangeUI.PopupState.Waiting);
				}
				else {
					WaitingUI.Active(true);
				}
			}

			gameMgr.gameInterface.OnChangePlayerComplete(changeDatas);
		}
	}
#endregion
}
