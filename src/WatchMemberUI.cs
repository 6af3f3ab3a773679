/*
 * Shows the spectator count panel only in the pitching states from PitchAndSteal to TurnEnd, and
 * refreshes its numbers whenever it becomes visible. State events arrive through OnEnter, which
 * decides visibility, and the game data is read through Match.Instance on every access.
 */
using Match;
using UnityEngine;
using UILib;
public class WatchMemberUI : UIBase, IGameStateUI
{
    [SerializeField] private WatchNumberUI watchNumberUI;

    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private WatcherInfo watcherInfo { get { return gameMgr.watcherInfo; } }

    public override void Init()
    {
        base.Init();
        watchNumberUI.Init();
    }

    public void Refresh()
    {
        watchNumberUI.Apply(watcherInfo);
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);
    }

    public void OnUpdate(StateType state) { }

    public void OnExit(StateType state) { }

    public void SetActive(StateType state)
    {
        var active = false;

        switch (state)
        {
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
                // Intentional walks hide it in these states; any state not listed leaves active
                // false, so the panel is hidden.
                active = ((gameInfo.isIBB || gameInfo.turnResult == TurnResult.IntentionalWalk) ? false : true);
                break;
        }

        base.SetActive(active);

        if (active)
        {
            watchNumberUI.Apply(watcherInfo);
        }
    }
}
