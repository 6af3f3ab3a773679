/*
 * The root MonoBehaviour of the turn-versus scene. On Start it registers with AppScene and builds
 * three collaborators in order: the protocol handler, the sub-scene state machine, and the scene
 * UI. It then requests user info and enters the sub-scene stored in AppScene. Update drives the
 * state machine each frame, and back presses go to it. OnMatchStart leaves for the gameplay scene.
 */
using UnityEngine;
public class TurnVersusScene : MonoBehaviour, IScene
{    
    public TurnVersusSceneProtocol  sceneProtocol   { get; private set; }
    public TurnVersusSceneUI        sceneUI         { get; private set; }
    public TurnVersusSceneManager   sceneMgr        { get; private set; }

    public UserBase                 userBase        { get { return Singleton<UserBase>.Inst;        } }
    public VersusManager            versusMgr       { get { return Singleton<VersusManager>.Inst;   } }

    //================================================================================================//
    void Start()
    {
        AppScene.Push(this);
        Initialize();
    }

    void OnDestroy()
    {
        Destroy();
    }

    void Update()
    {
        if(sceneMgr != null)
        {
            sceneMgr.Update();
        }
    }

    public bool OnBack()
    {
        return sceneMgr.OnBack();
    }

    public bool OnMove(int subScene)
    {
        return true;
    }

    //================================================================================================//
    #region Interface
    bool Initialize()
    {
        // Keeps the screen awake for as long as the scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The protocol is set up before any request is sent, so the replies reach this scene's
        // handler. The manager and UI must both exist before StateChange, because sub-scene Enter
        // methods use sceneUI.
        sceneProtocol = new TurnVersusSceneProtocol();
        if (!sceneProtocol.Initialize(this))
        {
        }
        
        sceneMgr = new TurnVersusSceneManager();
        if (!sceneMgr.Initialize(this))
        {
        }

        sceneUI = MainUI.ActiveUI<TurnVersusSceneUI>(UI.TurnVersusScene, 
            new UIResc("TurnVersus/TurnVersusSceneUI"), true, false);
        if(sceneUI != null)
        {
        }

        Config.OnGameMaxInning(TurnVersusDefineTBL.GetData(TurnVersusDefineTBL.Type.ExtentionInningCount));
        sceneProtocol.OnSend_R_TURNVERSUS_USER_INFO();
        MainTopUI.Active(true, -1);

        // The starting sub-scene is whatever AppScene stored, which OnMatchStart sets to Main
        // before leaving.
        StateChange((TurnVersusSubScene.Type)Singleton<AppScene>.Inst.subSceneType);

        return true;
    }

    /// <summary>
    /// The protocol is released first so that network reception goes back to the global handler.
    /// MainUI.CleanUIs runs only if the scene UI was created.
    /// </summary>
    void Destroy()
    {
        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }
        
        if (sceneMgr != null)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }
        
        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }
    #endregion

    public void StateChange(TurnVersusSubScene.Type type)
    {
        sceneMgr.Change(type);
    }

    /// <summary>
    /// Records Main as the sub-scene to start in, so that Initialize returns to the Main screen
    /// when this scene loads again after gameplay.
    /// </summary>
    public void OnMatchStart()
    {
        Singleton<AppScene>.Inst.ChangeSubSceneType((int)TurnVersusSubScene.Type.Main);
        
        GameData.OnMatchMode(Match.GameMode.TurnVersus);
        
        AppScene.Load(SceneType.GamePlayScene, false);
        
        //reset bgm
        AppSound.StopBGMSound();
    }
}
