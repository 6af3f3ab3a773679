/*
 * Owns the match HUD. It loads each panel into a slot indexed by MatchUI and wires menu and pause
 * callbacks to the game interface. It also passes game state changes on to every loaded panel that
 * has an IGameStateUI component. For the listed states, the whole UI shows only when
 * gameMgr.isAIGame is true. Init must run before any state callback, because it builds the panel
 * list that OnEnter, OnUpdate and OnExit forward to; Clear releases that list.
 */
using System;

using Manage;
using Unit;
using UnityEngine;

using Match;

public class MatchSimulPlayUI : UIManager, IGameStateUI
{
	private enum MatchUI
	{
		GameMenu,
		BuffIcon,
		ScoreBoard,
		HitResult,
		Situation,
		GetScore,
		InningChange,
		ChangeView,
		Lineup,
		SimulMenu,
		GameOption,
		PausePopup,

		/// <summary>
		/// Not a panel: its value is the slot count passed to NewBases.
		/// </summary>
		Max,
	}

	[HideInInspector]	public GameSimulScoreBoardUI	scoreBoardUI	{ get; private set; }
	[HideInInspector]	public MatchHitResultUI			hitResultUI		{ get; private set; }
	[HideInInspector]	public MatchSimulSituationUI	situationUI		{ get; private set; }
	[HideInInspector]	public GameGetScoreUI			getScoreUI		{ get; private set; }
	[HideInInspector]	public GameSimulInningChangeUI	inningChangeUI	{ get; private set; }
	[HideInInspector]	public GameSimulChangeViewUI	changeViewUI	{ get; private set; }
	[HideInInspector]	public GameSimulLineupUI		lineupUI		{ get; private set; }
	[HideInInspector]	public GameSimulMenuUI			simulMenuUI		{ get; private set; }
	[HideInInspector]	public MatchPausePopupUI		pausePopupUI	{ get; private set; }
	[HideInInspector]	public GameOptionUI				optionUI		{ get; private set; }
	[HideInInspector]	public MatchGameMenuUI			gameMenuUI		{ get; private set; }
	[HideInInspector]	public GameBuffIconUI			buffIconUI		{ get; private set; }

	/// <summary>
	/// Holds the panels that react to game states; LoadUI fills it and Clear empties it.
	/// </summary>
	private GameStateUI		stateUIs	{ get; set; }

	private Match.DataManager		dataMgr				{ get { return Match.Instance.dataMgr;					} }
	private Match.GameManager		gameMgr				{ get { return Match.Instance.gameMgr;					} }
	private Match.GameInfo			gameInfo			{ get { return gameMgr.gameInfo;						} }
	private Match.GameInterface		gameInterface		{ get { return gameMgr.gameInterface;					} }
	private Match.PlayModuleType	playModule			{ get { return gameMgr.curModuleType;					} }

	public override void Init()
	{
		// Must exist before the LoadUI calls below, because LoadUI registers a panel only while
		// this list is non-null.
		stateUIs = new GameStateUI();

		// Reserves one slot per MatchUI value before base.Init and the panel loads use those
		// indices.
		this.NewBases((Int32)MatchUI.Max);

		base.Init();

		gameMenuUI		= LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, "GameMenuUI");
		scoreBoardUI	= LoadUI<GameSimulScoreBoardUI>(MatchUI.ScoreBoard, "ScoreBoardUI");
		hitResultUI		= LoadUI<MatchHitResultUI>(MatchUI.HitResult, "HitResultUI");
		situationUI		= LoadUI<MatchSimulSituationUI>(MatchUI.Situation, "SituationUI");
		getScoreUI		= LoadUI<GameGetScoreUI>(MatchUI.GetScore, "GetScoreUI");
		inningChangeUI	= LoadUI<GameSimulInningChangeUI>(MatchUI.InningChange, "InningChangeUI");
		changeViewUI	= LoadUI<GameSimulChangeViewUI>(MatchUI.ChangeView, "ChangeViewUI");
		lineupUI		= LoadUI<GameSimulLineupUI>(MatchUI.Lineup, "LineupUI");
		simulMenuUI		= LoadUI<GameSimulMenuUI>(MatchUI.SimulMenu, "SimulMenuUI");
		pausePopupUI	= LoadUI<MatchPausePopupUI>(MatchUI.PausePopup, "PausePopupUI");
		optionUI		= LoadUI<GameOptionUI>(MatchUI.GameOption, "OptionUI");

		buffIconUI		= LoadUI<GameBuffIconUI>(MatchUI.BuffIcon, "GameBuffIconUI");

		if(gameMenuUI != null)
		{
			gameMenuUI.onTime		= OnTime;
			gameMenuUI.onLineup		= OnLineup;
			
			// The game menu and the buff icon panel both subscribe to the same staff-skill refresh
			// event.
			gameMgr.gameInterface.AttachDelegate("OnRefreshStaffSkillUI", gameMenuUI.OnRefresh);
		}

		if(pausePopupUI != null)
		{
			pausePopupUI.onClickConfig	= OnOpenConfig;

			// A pause raised by the game goes through the object[] overload of OnTime, so it opens
			// the same pause popup as the menu's time button.
			gameMgr.gameInterface.AttachDelegate("OnGamePause", OnTime);
		}

		if(buffIconUI != null)
		{
			gameMgr.gameInterface.AttachDelegate("OnRefreshStaffSkillUI", buffIconUI.OnRefreshIcon);
		}
	}

	public override void Clear()
	{
		gameMenuUI		= null;
		scoreBoardUI	= null;
		hitResultUI		= null;
		situationUI		= null;
		getScoreUI		= null;
		inningChangeUI	= null;
		changeViewUI	= null;
		lineupUI		= null;
		simulMenuUI		= null;
		pausePopupUI	= null;
		optionUI		= null;
		
		stateUIs.Clear();
		stateUIs		= null;

		base.Clear();
	}

	private T LoadUI<T>(MatchUI type, string path) where T : UIBase
	{
		// Activates the panel in the slot for type, loaded from the resource path. If the loaded
		// object has an IGameStateUI component, that component is also registered for state
		// callbacks.
		T uiBase = this.Active<T>((Int32)type, new UIResc(path), null, true, false);

		if(stateUIs != null)
		{
			IGameStateUI gameStateUI = uiBase != null ? uiBase.GetComponent<IGameStateUI>() : null;

			if(gameStateUI != null)
			{
				stateUIs.Add(gameStateUI);
			}
		}

		return uiBase;
	}

	private void OnChangeManual()
	{
		gameInterface.OnManualMode(false);
	}

	private void OnTime()
	{
		if(pausePopupUI != null)
		{
			pausePopupUI.SetActive(true);

			// Time is called on the game interface only when a pause popup exists to show.
			gameInterface.OnTime(true, true);
		}
	}

	private void OnTime(object[] args)
	{
		OnTime();
	}

	private void OnLineup()
	{
		if(lineupUI != null)
		{
			// GameUISetting.isSimulLineup decides which one is shown: the lineup panel or the
			// situation panel.
			lineupUI.SetActive(GameUISetting.isSimulLineup);

			lineupUI.Refresh();
		}

		if(situationUI != null)
		{
			situationUI.SetActive(GameUISetting.isSimulLineup == false);
		}
	}

	private void OnOpenConfig()
	{
		if(optionUI != null)
		{
			optionUI.OnOpen();
		}
	}

	private void OnClosePlayerChange()
	{
		gameInterface.OnChangePlayerCancel();

		if(gameMgr.isLocalGame)
		{
			// In a local game, cancelling a player change also reopens the pause popup and puts
			// the game back in the PitchAndSteal state.
			OnTime(null);
			gameMgr.SetGameState(StateType.PitchAndSteal, false);
		}
	}

	#region Sound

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

	#region Interface Method

	public void OnEnter(StateType state)
	{
		SetActive(state);

		// When the state hides this UI, child panels get no OnEnter, while OnUpdate and OnExit
		// below are forwarded either way.
		if(isActive == false)
		{
			return;
		}

		if(stateUIs != null)
		{
			stateUIs.OnEnter(state);
		}
	}

	public void OnUpdate(StateType state)
	{
		if(stateUIs != null)
		{
			stateUIs.OnUpdate(state);
		}
	}

	public void OnExit(StateType state)
	{
		if(stateUIs != null)
		{
			stateUIs.OnExit(state);
		}
	}

	public void SetActive(StateType state)
	{
		Boolean bActive = false;

		switch(state)
		{
			case StateType.None:
			case StateType.StartWait:
			case StateType.Wait:
			case StateType.MatchInfo:
			case StateType.AttackLineupInfo:
			case StateType.DefenseLineupInfo:
			case StateType.PitcherAdmission:
			case StateType.BatterAdmission:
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
			{
				// Each listed state shows the UI only when gameMgr.isAIGame is true, and any other
				// state hides it. For example, Hit in a game where isAIGame is false gives false.
				bActive = gameMgr.isAIGame;

			}	break;

			default:
			{
				bActive = false;
			}	break;
		}

		SetActive(bActive);
	}

	#endregion
}
