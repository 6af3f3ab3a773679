/*
 * Container for the versus-mode overlays. Init allocates slots and loads the timer, emoticon and
 * watch-member UIs, and any that implement Match.IGameStateUI are collected into stateUIs. State
 * callbacks are forwarded to that collection. OnEnter first sets the container's own visibility
 * and forwards only while the container is active. Clear drops the references and empties the
 * collection.
 */
using UnityEngine;

public class GameVersusPlayUI : UIManager, Match.IGameStateUI
{
	/// <summary>
	/// Slot indices for the loaded child UIs. Max is the slot count passed to NewBases, so new
	/// entries must stay before it.
	/// </summary>
	enum MatchUI
	{
		Timer,
		Emoticon,
		Member,

		Max,
	}



    //==============================================================================================
    // MEMBERS
    //----------------------------------------------------------------------------------------------
    [HideInInspector]
    public GameVersusTimerUI			versusTimerUI			{ get; private set; }
    [HideInInspector]
    public GameEmoticonUI				emoticonUI				{ get; private set; }
	[HideInInspector]
	public WatchMemberUI				watchMemberUI			{ get; private set; }

	/// <summary>
	/// Child UIs that react to match states, added by LoadUI.
	/// </summary>
	Match.GameStateUI					stateUIs				{ get; set; }
	
	//==============================================================================================
	// PROPERTY
	//----------------------------------------------------------------------------------------------
	Match.GameManager					gameMgr					{ get { return Match.Instance.gameMgr; } }
	Match.GameInfo						gameInfo				{	get { return gameMgr.gameInfo; }	}
	Match.GameInterface					gameInterface			{	get { return gameMgr.gameInterface; }	}


	//==============================================================================================
	// METHOD (UIBase)
	//----------------------------------------------------------------------------------------------
	public override void Init()
	{
		// Created before any loading, so LoadUI can register children. While it is null, LoadUI
		// skips registration.
		stateUIs = new Match.GameStateUI();

		// Slots must exist before base.Init and before the LoadUI calls that fill them.
		NewBases((int)GameVersusPlayUI.MatchUI.Max);
		base.Init();
	
		versusTimerUI 		= LoadUI<GameVersusTimerUI>(GameVersusPlayUI.MatchUI.Timer,	"VersusTimerUI");
        emoticonUI 			= LoadUI<GameEmoticonUI>(GameVersusPlayUI.MatchUI.Emoticon,	"EmoticonUI");
		watchMemberUI		= LoadUI<WatchMemberUI>(GameVersusPlayUI.MatchUI.Member,	"WatchMemberUI");
	}

	public override void Clear()
	{
		versusTimerUI 		= null;
        emoticonUI 			= null;
		
		// 리스트의 것은 GC에 걸리지 않지만, 리스트는 GC 걸려준다.
		stateUIs.Clear();
		// With stateUIs null, OnEnter, OnUpdate and OnExit stop forwarding, and LoadUI no longer
		// registers children.
		stateUIs	= null;

		base.Clear();
	}

	T LoadUI<T>( MatchUI type, string path ) where T : UIBase
	{
		// The result may be null. Only a non-null UI that carries a Match.IGameStateUI component
		// is registered; it is returned either way.
		var ui 	= Active<T>((int)type, new UIResc(path));

		if (stateUIs != null)
		{
			var v = ui != null ? ui.GetComponent<Match.IGameStateUI>() : null;
			if (v != null) stateUIs.Add(v);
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
		// Plays through the match's game sound rather than the AppSound UI sounds used above.
		gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
	}

	//==============================================================================================
	// METHOD (Interface)
	//----------------------------------------------------------------------------------------------
	#region Interface

	//--------------------------------------------------------------------------------
	public void OnEnter( Match.StateType state )
	{
		// Runs first so that isActive reflects the new state before the check below.
		SetActive(state);

		if(isActive == false)
			return;

		if(stateUIs != null)
			stateUIs.OnEnter(state);
	}

	//--------------------------------------------------------------------------------
	public void OnUpdate( Match.StateType state )
	{
		// Update and exit are forwarded whatever this container's visibility is.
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
		// Inactive by default; only the states listed below show the container.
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
			case Match.StateType.PlayerStatusView:
			case Match.StateType.Pause:
			case Match.StateType.GameEnd:
			case Match.StateType.GameExit:
				// A state left out of this list hides the container and, through the check in
				// OnEnter, stops children from receiving OnEnter.
				bActive	= true;
				break;
        }

		SetActive(bActive);
    }
	#endregion // Interface
}
