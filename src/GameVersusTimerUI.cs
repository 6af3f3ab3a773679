/*
 * Shows the manual-play countdown. Refresh takes the player-status time in PlayerStatusView and
 * the pitch-and-steal time otherwise, clamps it at zero and passes it to the timer widget.
 * SetActive(StateType) decides visibility when a state is entered, and Refresh can then hide the
 * timer once pitching has started.
 */
using UnityEngine;

public class GameVersusTimerUI : UIBase, Match.IGameStateUI {
    //==============================================================================================
    // MEMBERS
    //----------------------------------------------------------------------------------------------
    [SerializeField]
    ControlTimerUI item_TimerUI;

	//==============================================================================================
	// PROPERTIES
	//----------------------------------------------------------------------------------------------
	Match.GameManager			gameMgr			{ get { return Match.Instance.gameMgr; } }

    //==============================================================================================
    // METHODS
    //----------------------------------------------------------------------------------------------
	public void Refresh()
	{
		// 시간 표시..
		float time = 0f;

		// 플레이어 상태 볼 때는 확인 시간을 보여준다.
		if(gameMgr.GetGameState() == Match.StateType.PlayerStatusView)
		{
			// Negative remaining time is clamped, so -0.3 becomes 0.
			time = Mathf.Max(0f, gameMgr.gameInfo.playerStatusTime);
		}
		else
		{
			time = Mathf.Max(0f, gameMgr.gameInfo.pitchAndStealTime);
		}

		// The widget is updated even while hidden. The check that follows runs only while active,
		// so it can hide the timer when isPitchStart is true but never re-shows a hidden one.
		item_TimerUI.Apply(time);

		// 타이머 출력 타입
		if(isActive == true)
			SetActive(!gameMgr.gameInfo.isPitchStart);
	}

	//==============================================================================================
	// 
	//----------------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);

		// Refresh is skipped on entry when the state keeps the timer hidden.
		if(isActive == false)
			return;

		Refresh();
	}

	//--------------------------------------------------------------------------------
	public void OnUpdate(Match.StateType state)
	{
		// Runs on every update whatever the visibility, so the widget value stays current.
		Refresh();
	}

	//--------------------------------------------------------------------------------
	public void OnExit(Match.StateType state)
	{
	}

	//--------------------------------------------------------------------------------
	// State update callback
	//--------------------------------------------------------------------------------
    public void SetActive(Match.StateType state)
    {
		// Shown only in the two timed states, and only in network games played manually; any other
		// state or mode hides it.
		bool	bActive	= false;
        switch (state)
        {
            case Match.StateType.PlayerStatusView:				// 플레이어 정보볼때
			case Match.StateType.PitchAndSteal:					// 피칭.					
				bActive	= gameMgr.isNetworkGame && gameMgr.isManualGame;
                break;
        }

		SetActive(bActive);
    }
}
