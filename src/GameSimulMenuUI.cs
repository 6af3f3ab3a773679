/*
 * Drives the simulation menu, which has a lineup toggle and a simulation speed toggle and is
 * visible in the play states and Pause. The lineup toggle flips the shared
 * GameUISetting.isSimulLineup flag and raises onLinup, and the speed toggle hands off to the game
 * interface.
 */
using UnityEngine;

public class GameSimulMenuUI : UIBase , Match.IGameStateUI {

    public System.Action onLinup {
        get; set;
    }
    
    [SerializeField]
    UIToggle toggle_Lineup = null;

    [SerializeField]
    UIToggle toggle_SimulSpeed = null;

    Match.GameManager gameMgr {
        get { return Match.Instance.gameMgr; }
    }

    Match.GameInfo gameInfo {
        get { return gameMgr.gameInfo; }
    }

    Match.GameInterface gameInterface {
        get { return gameMgr.gameInterface; }
    }

    public override void Init() {
        base.Init();
        
        if(null != toggle_Lineup ) {
            // Toggles start from the current settings; the speed toggle is on when simulaionSpeed
            // is 0.
            toggle_Lineup.value = GameUISetting.isSimulLineup;
        }
        if(null != toggle_SimulSpeed ) {
            toggle_SimulSpeed.value = gameInfo.simulaionSpeed == 0 ? true : false;
        }
    }

    public void OnLineup() {
        // XOR with true inverts the flag. onLinup runs afterwards, so listeners read the new
        // value.
        GameUISetting.isSimulLineup ^= true;
        if(null != onLinup ) {
            onLinup();
        }
    }

    public void OnSimulSpeed() {
        gameInterface.OnSimulationSpeed();
    }





    public void OnEnter(Match.StateType state ) {
        SetActive( state );
        if(false == isActive ) return;
        
        if(null != toggle_SimulSpeed) {
            // The speed toggle is shown only for a local game, and this is rechecked each time the
            // menu becomes active.
            UIUtil.SetActive(toggle_SimulSpeed, gameMgr.isLocalGame);
        }
    }


    public void OnUpdate(Match.StateType state ) {
        
    }


    public void OnExit(Match.StateType state ) {

    }

    /// <summary>
    /// 상태에 맞춰 Active설정.
    /// </summary>
    /// <param name="state"></param>
    public void SetActive(Match.StateType state ) {
        bool bActive = false;

        // The same play states as the lineup panel, plus Pause, keep the menu visible.
        switch(state) {
            case Match.StateType.PitcherAdmission :
            case Match.StateType.BatterAdmission :
            case Match.StateType.PlayerStatusView :
            case Match.StateType.PitchAndSteal :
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
            case Match.StateType.Pause:
                bActive = true; break;
        }

        SetActive( bActive );
    }
}
