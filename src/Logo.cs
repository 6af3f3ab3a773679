/*
 * Shows a carousel of guide images and plays the logo sequence before the login scene.
 * LoadingGuideUI fills a grid with one pooled sprite per table row and moves to the next sprite
 * after that row's seconds value, wrapping at the end. LogoScene registers three LogoAnimationUI
 * steps with a state manager. When a step's animation stops, it reports the next step it was given
 * in LogoSceneUI.Init. LogoScene.OnNextStep then changes state and loads the login scene on End.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprite i shows dataList row i, so m_Index addresses both lists.
/// </summary>
public class LoadingGuideUI : MonoBehaviour
{
    public UICenterOnChild      center;
    public UIGrid               grid;
    
    private GameObjectPool      pool;

    [SerializeField] GameObject prefab;
    private List<CommonAppImageData>    dataList;

    private List<UISprite>  list = new List<UISprite>(5);

    /// <summary>
    /// Time spent on the current image; it is -1 while a centering move runs and is set back to 0
    /// when the move finishes.
    /// </summary>
    private float m_DeltaTime;
    private int m_Index;
    /// <summary>
    /// scrollStart and scrollTimer hold back auto-advance for one second after enabling.
    /// </summary>
    private bool scrollStart;
    private float scrollTimer;
    /// <summary>
    /// Guards Initialize so re-enabling the object does not add a second set of sprites.
    /// </summary>
    private bool isInit;

    void OnEnable()
    {
        Initialize();
    }

    public void Initialize()
    {
        if (isInit)
            return;

        pool = GameObjectPool.MakeComponent(this.gameObject, prefab, 11, 11);
        dataList = CommonAppImageTBL.GetDataList();

        if (null != dataList && null != grid)
        {
            for (int i = 0; i < dataList.Count; ++i)
            {
                GameObject go = pool.AddChild(grid.gameObject);
                go.name = i.ToString();
                list.Add(go.GetComponent<UISprite>());

                list[i].spriteName = dataList[i].imageName;
            }
        }

        if (null != grid)
            grid.repositionNow = true;

        scrollStart = false;
        scrollTimer = 0;

        if (null != center)
        {
            center.onCenter = OnCenter;
            center.onFinished = new SpringPanel.OnFinished(OnCenterMoveEventFinish);
        }

        isInit = true;
    }

    private void OnCenter(GameObject go)
    {
    }

    private void OnCenterMoveEventFinish()
    {
        m_DeltaTime = 0;
    }

    /// <summary>
    /// Waits one second, then skips frames while a move is running, then advances once the current
    /// row's seconds value is reached. Example: a row with second 3 advances three seconds after
    /// its move finishes.
    /// </summary>
    private void Update()
    {
        if (list.Count <= 0)
            return;

        // 대기
        if (scrollStart == false)
        {
            scrollTimer += Time.deltaTime;

            if (1 <= scrollTimer)
            {
                scrollTimer = 0;
                scrollStart = true;
            }

            return;
        }

        // 딜레이
        if (m_DeltaTime < 0) 
            return;

        m_DeltaTime += Time.deltaTime;

        if (null == dataList)   
            return;
        if (dataList.Count <= m_Index)
            return;
        if (dataList[m_Index] == null)
            return;

        if (dataList[m_Index].second <= m_DeltaTime)
        {
            // 자동 이동
            CenterOn(m_Index + 1);
        }
    }

    /// <summary>
    /// Wraps the index, so with 4 sprites 4 becomes 0 and -1 becomes 3.
    /// </summary>
    private void CenterOn(int idx)
    {
        // 딜레이 무효
        m_DeltaTime = -1;

        m_Index = idx;

        if (m_Index >= list.Count)
            m_Index = 0;
        else if (m_Index < 0)
            m_Index = list.Count - 1;

		center.CenterOn(list[m_Index].transform);
    }

    /// <summary>
    /// Manual moves also go through CenterOn, so the timer restarts for the new image once the move
    /// ends.
    /// </summary>
    public void OnClickPrev()
    {
        CenterOn(m_Index - 1);
    }

    public void OnClickNext()
    {
        CenterOn(m_Index + 1);
    }
}

/// <summary>
/// Logo step that shows its object, plays the first child AudioSource found, and asks for the next
/// step once its Animation stops.
/// </summary>
public class LogoAnimationUI : LogoStep
{
    Animation ani;

    public override void Init()
    {
        base.Init();

        ani = GetComponent<Animation>();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void Enter()
    {
        base.Enter();

        SetActive(true);

        AudioSource audio = GameObjectUtil.FindChildInComponent<AudioSource>(transform);
        if (audio != null)
            audio.Play();
    }
    public override void Execute()
    {
        base.Execute();

        // With no Animation component, the step ends on its first Execute.
        if(ani == null || !ani.isPlaying)
            OnNextStep();
    }
    public override void Exit()
    {
        SetActive(false);

        base.Exit();
    }
}
/// <summary>
/// Stores a step's next value and callback; OnNextStep passes nextStep to that callback.
/// </summary>
public class LogoStep : UIBase, IState
{
    public dgOnNextStep onNextStep { get; set; }
    public LogoSceneSeq nextStep { get; set; }

    public void Setting(LogoSceneSeq next, dgOnNextStep onNext)
    {
        nextStep = next;
        onNextStep = onNext;
    }

    public virtual void Enter()
    {
        // Logs the enum value one below nextStep as this step's name.
        Debug.Log(string.Format("[SCENE] Logo {0}. enter!", (nextStep-1).ToString()));
    }
    public virtual void Exit()
    {
        Debug.Log(string.Format("[SCENE] Logo {0}. exit!", (nextStep - 1).ToString()));
    }
    public virtual void Execute()
    {
    }

    protected void OnNextStep()
    {
        if (onNextStep != null)
            onNextStep(nextStep);
    }

    public delegate void dgOnNextStep(LogoSceneSeq type);
}
/// <summary>
/// 로고 씬
/// </summary>
public class LogoScene : MonoBehaviour, IScene
{
    /// <summary>
    /// Update ticks this manager each frame once it exists.
    /// </summary>
    public TStateManager<LogoSceneSeq> stepMgr { get; private set; }
    public LogoSceneUI sceneUI { get; private set; }

	void Awake()
	{
        // Config and crash reporting are set up in Awake, before Start registers the scene and
        // builds the UI.
        AppConfig.Setting();

        // 크래쉬 초기화
        GGCrashReport.Init(DraveLio.Configuration.GetGameCode());
    }

    void Start()
    {
        AppScene.Push(this);

        Initialize();
    }

    void Update()
    {
        if (stepMgr != null)
            stepMgr.Update();
    }

    void OnDestroy()
    {
        Destroy();
    }

    public bool OnBack() { return true; }
    public bool OnMove(int subScene) { return true; }

    bool Initialize()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Settings are loaded before the audio volumes below read fVolume_BGM.
        GameSetting.LoadSetting();

        sceneUI = MainUI.ActiveUI<LogoSceneUI>(UI.LogoScene, new UIResc("Login/LogoSceneUI"), true, false);
        if (sceneUI != null)
        {
            sceneUI.onNextStep = OnNextStep;

            List<AudioSource> listAudio = new List<AudioSource>();
            GameObjectUtil.FindChildInComponents<AudioSource>(sceneUI.transform, listAudio);
            if (listAudio != null && 0 < listAudio.Count)
            {
                foreach (AudioSource audio in listAudio)
                    audio.volume = GameSetting.fVolume_BGM;
            }
        }

        stepMgr = new TStateManager<LogoSceneSeq>();
        if (stepMgr != null)
        {
            stepMgr.Initialize();
            stepMgr.Add(LogoSceneSeq.Google,        sceneUI.uiGoogleLogo);
            stepMgr.Add(LogoSceneSeq.MelmeLin,       sceneUI.uiMelmelinLogo);
            stepMgr.Add(LogoSceneSeq.GarlaNia,     sceneUI.uiGarlaNiaLogo);
            // The chain Google, MelmeLin, GarlaNia, End is set by the next steps given in
            // LogoSceneUI.Init.
            stepMgr.ChangeState(LogoSceneSeq.Google, true);
        }
        return true;
    }

    /// <summary>
    /// Called from OnDestroy; UIs are cleaned only if the scene UI was made.
    /// </summary>
    void Destroy()
    {
        if (stepMgr != null)
            stepMgr.Destroy();

        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    void OnNextEndScene()
    {
        WaitingUI.Active(true);
        AppScene.Load(SceneType.LoginScene);
    }

    /// <summary>
    /// Switches to the requested step first; on End it shows the background and loads the login
    /// scene behind the waiting indicator.
    /// </summary>
    void OnNextStep(LogoSceneSeq next)
    {
        stepMgr.ChangeState(next);

        if (next == LogoSceneSeq.End)
        {
            sceneUI.goBackground.SetActive(true);
            OnNextEndScene();
        }
    }
}

#region logo scene sequence
/// <summary>
/// Holds the logo steps in slots indexed by LogoSceneSeq, which the three properties read.
/// </summary>
public class LogoSceneUI : UIManager
{
    [SerializeField] public GameObject goBackground;

    public dgOnNextStep onNextStep { get; set; }

    public LogoAnimationUI uiGoogleLogo
    {
        get { return this.At<LogoAnimationUI>((int)LogoSceneSeq.Google); }
    }
    public LogoAnimationUI uiMelmelinLogo
    {
        get { return this.At<LogoAnimationUI>((int)LogoSceneSeq.MelmeLin); }
    }
    public LogoAnimationUI uiGarlaNiaLogo
    {
        get { return this.At<LogoAnimationUI>((int)LogoSceneSeq.GarlaNia); }
    }

    public override void Init()
    {
        // Slots are allocated before base.Init, one per value below End.
        NewBases((int)LogoSceneSeq.End);

        base.Init();

        uiCamera.clearFlags = CameraClearFlags.SolidColor;
        uiCamera.backgroundColor = Color.black;

        // The next values given here form the chain, and ActiveStep wires each step's callback to
        // this UI's relay.
        ActiveStep<LogoAnimationUI>(LogoSceneSeq.Google     , new UIResc("Google_Splash_Final_SPR_2"), LogoSceneSeq.MelmeLin, true, false);
        ActiveStep<LogoAnimationUI>(LogoSceneSeq.MelmeLin    , new UIResc("MelmelinTitle"),              LogoSceneSeq.GarlaNia, true, false);
        ActiveStep<LogoAnimationUI>(LogoSceneSeq.GarlaNia  , new UIResc("CyrotroTitle"),             LogoSceneSeq.End, true, false);

        // Steps start hidden; each one is shown by its own Enter.
        SetActiveAll(false);

        Initialize();
    }

    public override void Clear()
    {
        // Undoes the solid black clearing set in Init.
        uiCamera.clearFlags = CameraClearFlags.Depth;
        base.Clear();
    }

    bool Initialize()
    {
        return true;
    }

    /// <summary>
    /// Finds or activates the UI in the slot for type and, if found, gives it its next step and the
    /// relay callback; returns null when Active does.
    /// </summary>
    public T ActiveStep<T>(LogoSceneSeq type, UIResc resc, LogoSceneSeq next, bool find, bool make)
        where T : LogoStep
    {
        T ui = Active<T>((int)type, resc, null, find, make);
        if (ui != null)
            ui.Setting(next, OnNextStep);

        return ui;
    }

    void OnNextStep(LogoSceneSeq next)
    {
        if (onNextStep != null)
            onNextStep(next);
    }

    public delegate void dgOnNextStep(LogoSceneSeq type);
}

#endregion logo scene sequence
