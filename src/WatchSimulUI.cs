/*
 * Builds and runs the spectator HUD: Init allocates one slot per MatchUI value, loads the child
 * UIs into their slots, collects those that implement IGameStateUI into stateUIs and registers two
 * of them with the game interface by name. Game state events then arrive through OnEnter, OnUpdate
 * and OnExit; OnEnter first sets the HUD's own visibility and forwards to the children only while
 * it is active, whereas OnUpdate and OnExit always forward. The remaining public methods serve as
 * button handlers for sounds and the lineup toggle.
 */
using Match;
using UnityEngine;

/// <summary>
/// 관전 HUD UI 열거
/// </summary>
public class WatchSimulUI : UILib.UIManager, IGameStateUI
{
    enum MatchUI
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
        Chat,
        Member,

        Max,
    }

    [HideInInspector]
    public MatchGameMenuUI gameMenuUI { get; private set; }
    [HideInInspector]
    public GameSimulScoreBoardUI scoreBoardUI { get; private set; }
    [HideInInspector]
    public MatchHitResultUI hitResultUI { get; private set; }
    [HideInInspector]
    public GameGetScoreUI getScoreUI { get; private set; }
    [HideInInspector]
    public MatchSimulSituationUI situationUI { get; private set; }
    [HideInInspector]
    public GameSimulInningChangeUI inningChangeUI { get; private set; }
    [HideInInspector]
    public GameSimulChangeViewUI changeViewUI { get; private set; }
    [HideInInspector]
    public GameSimulLineupUI lineupUI { get; private set; }
    [HideInInspector]
    public GameSimulMenuUI simulMenuUI { get; private set; }
    [HideInInspector]
    public WatchChatUI watchChatUI { get; private set; }
    private GameStateUI stateUIs { get; set; }

    /// <summary>
    /// These accessors go through Match.Instance on every read, so they reflect its current gameMgr
    /// and dataMgr.
    /// </summary>
    private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    private PlayModuleType playModule { get { return gameMgr.curModuleType; } }

    private bool isSituationUI { get; set; }

    public override void Init()
    {
        // stateUIs must exist before the LoadUI calls, otherwise LoadUI skips collecting the state
        // UIs.
        stateUIs = new GameStateUI();
        // Slots are sized to MatchUI.Max so every enum value, cast to int, indexes one slot.
        NewBases((int)MatchUI.Max);

        base.Init();

        gameMenuUI = LoadUI<MatchGameMenuUI>(MatchUI.GameMenu, "GameMenuUI");
        scoreBoardUI = LoadUI<GameSimulScoreBoardUI>(MatchUI.ScoreBoard, "ScoreBoardUI");
        hitResultUI = LoadUI<MatchHitResultUI>(MatchUI.HitResult, "HitResultUI");
        getScoreUI = LoadUI<GameGetScoreUI>(MatchUI.GetScore, "GetScoreUI");
        situationUI = LoadUI<MatchSimulSituationUI>(MatchUI.Situation, "SituationUI");
        inningChangeUI = LoadUI<GameSimulInningChangeUI>(MatchUI.InningChange, "InningChangeUI");
        changeViewUI = LoadUI<GameSimulChangeViewUI>(MatchUI.ChangeView, "ChangeViewUI");
        lineupUI = LoadUI<GameSimulLineupUI>(MatchUI.Lineup, "LineupUI");
        simulMenuUI = LoadUI<GameSimulMenuUI>(MatchUI.SimulMenu, "SimulMenuUI");
        watchChatUI = LoadUI<WatchChatUI>(MatchUI.Chat, "WatchChatUI");

        // Delegates are registered only for UIs that loaded.
        if (gameMenuUI != null)
        {
            gameMgr.gameInterface.AttachDelegate("OnRefreshStaffSkillUI", gameMenuUI.OnRefresh);
        }

        if (watchChatUI != null)
        {
            gameMgr.gameInterface.AddDelegate("OnShowChat_Simul", watchChatUI.ShowChat);
        }

        // Starts true, so the first OnClickLineup call turns the chat button off.
        isSituationUI = true;
    }

    public override void Clear()
    {
        base.Clear();

        gameMenuUI = null;
        scoreBoardUI = null;
        hitResultUI = null;
        getScoreUI = null;
        inningChangeUI = null;
        changeViewUI = null;
        watchChatUI = null;

        stateUIs.Clear();
        // After Clear, stateUIs is null, and the null checks in the state methods stop forwarding.
        stateUIs = null;
    }

    T LoadUI<T>(MatchUI type, string path) where T : UILib.UIBase
    {
        // Active<T> is asked for the UI at the slot for type; the result is added to stateUIs only
        // when it is non-null and carries an IGameStateUI component, and is returned either way.
        T ui = Active<T>((int)type, new UIResc(path));
        if (stateUIs != null)
        {
            IGameStateUI stateUI = ui != null ? ui.GetComponent<IGameStateUI>() : null;
            if (stateUI != null) stateUIs.Add(stateUI);
        }
        return ui;
    }

    public void OnClickOKSound()
    {
        // Each sound method plays one fixed effect; OnTimeSound uses the game's own sound player
        // instead of AppSound.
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

    public void OnClickLineup()
    {
        // The flag flips on each click and the chat button's visibility follows it.
        isSituationUI = !isSituationUI;

        if (null != watchChatUI)
        {
            watchChatUI.SetChatButtonActive(isSituationUI);
        }
    }

    /// <summary>
    /// 게임 상태전환 : 시작
    /// </summary>
    public void OnEnter(StateType state)
    {
        // 게임상태에 따른 UI 활성화
        SetActive(state);
        // When isActive is false the children get no OnEnter, though OnUpdate and OnExit still
        // reach them.
        if (!isActive) return;

        // 상태(State) UI 이벤트 적용
        if (stateUIs != null) { stateUIs.OnEnter(state); }
    }

    /// <summary>
    /// 게임 상태전환 : 진행중
    /// </summary>
    public void OnUpdate(StateType state)
    {
        // 상태(State) UI 이벤트 적용
        if (stateUIs != null) { stateUIs.OnUpdate(state); }
    }

    /// <summary>
    /// 게임 상태전환 : 완료
    /// </summary>
    public void OnExit(StateType state)
    {
        // 상태(State) UI 이벤트 적용
        if (stateUIs != null) { stateUIs.OnExit(state); }
    }

    /// <summary>
    /// 게임 상태에 따른 UI 활성화
    /// </summary>
    public void SetActive(StateType state)
    {
        var active = false;

        switch (state)
        {
            case StateType.None:            // 게임 시작
            case StateType.StartWait:
            case StateType.Wait:
            case StateType.MatchInfo:
            case StateType.AttackLineupInfo:
            case StateType.DefenseLineupInfo:
            case StateType.PitcherAdmission:
            case StateType.BatterAdmission:
            case StateType.PitchAndSteal:      // 투구시작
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
            case StateType.Pause:              // 일시정지
            case StateType.GameEnd:
            case StateType.GameExit:           // 게임 종료
                // Every listed state shows the HUD only in an AI game; any state not listed hides
                // it.
                active = gameMgr.isAIGame;
                break;
        }

        base.SetActive(active);
    }
}
