/*
 * Builds and runs the in-match UI layer. Init creates the GameStateUI collection, reserves one
 * slot per panel, then loads each sub-panel from its resource path, and every loaded panel that
 * has an IGameStateUI component is added to that collection. State callbacks arrive here and are
 * passed on to the collection. OnEnter first decides whether the whole layer is visible for the
 * state and passes the state on only when it is, while OnUpdate and OnExit pass it on whenever the
 * collection exists. The staff skill panel is also hooked to the game interface's "OnSkillEvent"
 * delegate. Clear drops the panel references and the collection before the base cleanup.
 */
using UnityEngine;
using Match;
using System;
using System.Linq;
using Versus;

public class MatchGamePlayUI : UIManager, IGameStateUI
{
    /// <summary>
    /// Each value is a slot index for Active; Max is the slot count given to NewBases, so a new
    /// panel must be added before Max or it gets no slot.
    /// </summary>
    enum MatchUI
    {
        GameStart,
        OffenceLineup,
        DefenceLineup,
        GameResult,
        StartWait,
        Wait,
        NameCard,
        Bottom,
        StaffSkillEvent,
        Max
    }

    [HideInInspector]
    public MatchGameStartUI startUI { get; private set; }

    [HideInInspector]
    public MatchOffenceLineupUI offenceLineupUI { get; private set; }

    [HideInInspector]
    public MatchDefenceLineupUI defenceLineupUI { get; private set; }

    [HideInInspector]
    public GameResultUI resultUI { get; private set; }

    [HideInInspector]
    public GameStartWaitUI startWaitUI { get; private set; }

    [HideInInspector]
    public GameWaitUI waitUI { get; private set; }

    [HideInInspector]
    public GameNameCardUI nameCardUI { get; private set; }

    [HideInInspector]
    public GameBottomUI bottomUI { get; private set; }

    [HideInInspector]
    public GameStaffSkillEventUI skillEventUI { get; private set; }

    /// <summary>
    /// Receives the state callbacks for every loaded sub-panel; it is null before Init and after
    /// Clear, and every use checks for that.
    /// </summary>
    private GameStateUI stateUIs { get; set; }

    private GameManager gameMgr
    {
        get { return Instance.gameMgr; }
    }

    private GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }

    private GameInterface gameInterface
    {
        get { return gameMgr.gameInterface; }
    }

    public System.Action onTime { get; set; }

    public override void Init()
    {
        // This must run before the LoadUI calls, because LoadUI registers a panel only while
        // stateUIs is non-null; panels loaded before this line would never get state callbacks.
        stateUIs = new GameStateUI();

        // With nine panels before Max, nine slots are reserved here, one for each LoadUI call
        // below.
        NewBases((int)MatchUI.Max);

        base.Init();

        startUI = LoadUI<MatchGameStartUI>(MatchUI.GameStart, "StartUI");
        offenceLineupUI = LoadUI<MatchOffenceLineupUI>(MatchUI.OffenceLineup, "OffenceLineupUI");
        defenceLineupUI = LoadUI<MatchDefenceLineupUI>(MatchUI.DefenceLineup, "DefenceLineupUI");
        resultUI = LoadUI<GameResultUI>(MatchUI.GameResult, "ResultUI");
        startWaitUI = LoadUI<GameStartWaitUI>(MatchUI.StartWait, "StartWaitUI");
        waitUI = LoadUI<GameWaitUI>(MatchUI.Wait, "WaitUI");
        nameCardUI = LoadUI<GameNameCardUI>(MatchUI.NameCard, "NameCardUI");
        bottomUI = LoadUI<GameBottomUI>(MatchUI.Bottom, "BottomUI");
        skillEventUI = LoadUI<GameStaffSkillEventUI>(MatchUI.StaffSkillEvent, "GameStaffSkillEventUI");

        // The handler is registered only if the panel loaded, so a missing skill prefab just
        // leaves skill events unhandled by this layer.
        if (skillEventUI != null)
        {
            gameMgr.gameInterface.AddDelegate("OnSkillEvent", skillEventUI.ShowEventUI);
        }
    }

    public override void Clear()
    {
        startUI = null;
        offenceLineupUI = null;
        defenceLineupUI = null;
        resultUI = null;
        startWaitUI = null;
        waitUI = null;
        nameCardUI = null;
        bottomUI = null;

        // After this, stateUIs is null, so later OnEnter, OnUpdate or OnExit calls fall through
        // their null checks instead of reaching released panels.
        stateUIs.Clear();
        stateUIs = null;

        base.Clear();
    }

    #region Update
    public void Update()
    {

    }
    #endregion

    #region LoadUI
    /// <summary>
    /// Activates the panel in the slot for type from the given resource path. A null result is
    /// returned as is and nothing is registered; a panel without an IGameStateUI component is
    /// returned but gets no state callbacks.
    /// </summary>
    T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        T ui = Active<T>((int)type, new UIResc(path));

        if (stateUIs != null)
        {
            IGameStateUI matchUI = (ui != null) ? ui.GetComponent<IGameStateUI>() : null;

            if (matchUI != null)
                stateUIs.Add(matchUI);
        }

        return ui;
    }
    #endregion

    #region IGameStateUI
    /// <summary>
    /// SetActive runs first so isActive reflects the new state; when the layer is hidden, the
    /// sub-panels get no OnEnter, though OnUpdate and OnExit still reach them.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);

        if (!isActive)
            return;

        if (stateUIs != null)
            stateUIs.OnEnter(state);
    }

    public void OnUpdate(StateType state)
    {
        if (stateUIs != null)
            stateUIs.OnUpdate(state);
    }

    public void OnExit(StateType state)
    {
        if (stateUIs != null)
            stateUIs.OnExit(state);
    }

    /// <summary>
    /// Every StateType listed here shows the layer; any value not listed, including ones added
    /// later, hides it.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool isActive = false;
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
                isActive = true;
                break;
        }

        SetActive(isActive);
    }
    #endregion
}
