/*
 * Shows a steal indicator and a throw button during the throw states and Control, when a steal is
 * flagged and the defending team is the local player's. SetActive decides overall visibility from
 * the steal flag, the count and the runner layout. Apply then toggles the indicator and the button
 * for the current state. OnThrow forwards the button press to the game interface.
 */
using UnityEngine;

public class GameStealThrowUI : UIBase, Match.IGameStateUI
{
    [SerializeField] GameObject object_isSteal;
    [SerializeField] UIButtonEx button_Throw;

    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    PlayerManager playerMgr { get { return gameMgr.playerMgr; } }

    /// <summary>
    /// True only when a steal is flagged and the defending team is marked as the local player's
    /// team.
    /// </summary>
    bool isSteal { get { return (gameMgr.gameInfo.isSteal && gameMgr.defenseTeam.isMyTeam); } }

    public override void Init()
    {
        base.Init();

        if(button_Throw != null)
            UIUtil.SetLabel(button_Throw.textLabel, 910037);

        // Both parts start hidden until a throw state applies them.
        ApplyActive(false, false);
    }

    public void Apply()
    {
        switch (gameMgr.GetGameState())
        {
            case Match.StateType.ThrowStart:
                ApplyActive(true, false);
                break;
            case Match.StateType.Throw:
                // The throw button shows only when throwing is not automatic; in ThrowEnd the
                // indicator hides but the button follows the same rule.
                ApplyActive(true, !gameMgr.isAutoThrow);
                break;
            case Match.StateType.ThrowEnd:
                ApplyActive(false, !gameMgr.isAutoThrow);
                break;
        }
    }

    void ApplyActive(bool isStealActive, bool throwActive)
    {
        if(object_isSteal != null)
            UIUtil.SetActive(object_isSteal, isStealActive);

        if(button_Throw != null)
            UIUtil.SetActive(button_Throw, throwActive);
    }

    //---------------------------------------------------------------------------
    public void OnThrow()
    {
        gameMgr.gameInterface.OnStealThrow();
    }
    //---------------------------------------------------------------------------
    public void OnEnter(Match.StateType state) 
    {
        SetActive(state);

        if (!isActive)
            return;

        Apply();
    }
    public void OnUpdate(Match.StateType state)
    {
    }
    public void OnExit(Match.StateType state)
    {
    }
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        switch (state)
        {
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Control:
                bActive = isSteal;

                // At two outs, three balls and two strikes the runner layout overrides the plain
                // steal check, e.g. bases loaded hides the UI, and first-and-third shows it only
                // when the steal runs from third to home.
                if(gameInfo.outCount == 2 &&
                    gameInfo.ballCount == 3 &&
                    gameInfo.strikeCount == 2)
                {
                    switch (playerMgr.runnerMgr.GetBaseRunnerState())
                    {
                        case BaseRunnerState.Base1B:
                        case BaseRunnerState.Base1B2B:
                        case BaseRunnerState.BaseFull:
                            bActive = false;
                            break;
                        case BaseRunnerState.Base1B3B:
                            bActive = gameInfo.stealInfo.steal3BtoHome ? isSteal : false ;
                            break;
                        default:
                            bActive = isSteal;
                            break;
                    }
                }
                break;
        }

        SetActive(bActive);
    }
}
