/*
 * Routes every scene change through one singleton that wraps a TSceneManager keyed by SceneType.
 * The static Load and Back calls forward to OnNextScene and OnPrevScene. These let the manager
 * accept the change, save or restore a sub scene type, show the waiting UI and start the Unity
 * scene load, then notify the single onChangeScene listener. Each scene reports itself through
 * Push once it has started, and that object runs the loading coroutine on later non-forced
 * changes. A load still in progress blocks further changes until it finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class AppScene : Singleton<AppScene>
{
    /// <summary>
    /// Holds the scene stack and one SceneInfo per registered type. Destroy sets it to null, after
    /// which stackCount reports 0.
    /// </summary>
    TSceneManager<SceneType> sceneMgr;
    SceneType loadScene;
    /// <summary>
    /// Only LoadSceneAsync assigns a running load here. While that load is unfinished, OnNextScene
    /// and OnPrevScene return early. Forced loads do not touch this field.
    /// </summary>
    AsyncOperation asyncLoad;

    public AppScene()
    {
        sceneMgr = new TSceneManager<SceneType>(null, 8);
        loadScene = SceneType.None;
        asyncLoad = null;
        subSceneType = 0;

        // Registers every scene type in the constructor, so the instance knows all scenes before
        // any Load call.
        Initialize();
    }

    // static method
    static public IScene scene { get; private set; }
    static public SceneType sceneType { get { return Singleton<AppScene>.Inst.sceneMgr.currentScene; } }

    /// <summary>
    /// Passes sub scene type 0. When force is false, the scene object last given to Push runs the
    /// load coroutine, so it must be a MonoBehaviour.
    /// </summary>
    static public void Load(SceneType type, bool force = false)
    {
        Singleton<AppScene>.Inst.OnNextScene(scene as MonoBehaviour, type, 0, force);
    }

    static public void Load(SceneType type, int subType, bool force = false)
    {
        Singleton<AppScene>.Inst.OnNextScene(scene as MonoBehaviour, type, subType, force);
    }
    
    /// <summary>
    /// Pops back to the previous scene on the manager's stack and restores the sub scene type that
    /// was saved when that scene was left.
    /// </summary>
    static public void Back(bool force = false)
    {
        Singleton<AppScene>.Inst.OnPrevScene(scene as MonoBehaviour, force);
    }

    /// <summary>
    /// Each scene reports itself here on start. The waiting UI is cleared and time scale is reset
    /// to 1, so a pause left by the previous scene does not carry over. A loading image left over
    /// the change (the tutorial match's end) closes; the play scene's closes when its match has
    /// loaded (GameLoadScene.Exit).
    /// </summary>
    static public void Push(IScene obj)
    {
        scene = obj;
        WaitingUI.Break();
        Time.timeScale = 1.0f;
        if (!(obj is GamePlayScene))
            LoadingImageUI.Close();
    }

    /// <summary>
    /// Switches the sub scene type inside the current scene without loading anything. See
    /// ChangeSubSceneType.
    /// </summary>
    static public void Change(int subType)
    {
        Singleton<AppScene>.Inst.ChangeSubSceneType(subType);
    }

    /// <summary>
    /// Assigns rather than adds, so a second call replaces the earlier listener, and null removes
    /// it.
    /// </summary>
    static public void OnChangeScene(System.Action<SceneType, int> action)
    {
        Singleton<AppScene>.Inst.onChangeScene = action;
    }

    //----------------------------------------------------------------------------------------------
    public int subSceneType { get; private set; }

    public int stackCount {  get { return (sceneMgr != null ? sceneMgr.stackCount : 0); } }

    public System.Action<SceneType, int> onChangeScene { get; set; }

    public bool Initialize()
    {
        sceneMgr.Initialize();

        // The three flags are stored in SceneInfo as root, back and waiting-UI. Only the
        // waiting-UI flag is read in this class. GamePlayScene alone has it off, and OnNextScene
        // opens the loading image for that scene instead.
        AddScene(SceneType.BreakScene,          true,   false,  true);
        AddScene(SceneType.LogoScene,           true,   false,  true);
        AddScene(SceneType.LoginScene,          true,   true,   true);
        AddScene(SceneType.MainMenuScene,       true,   true,   true);
        AddScene(SceneType.TeamCreateScene,     false,  false,  true);
        AddScene(SceneType.TeamManageScene,     false,  true,   true);
        AddScene(SceneType.PlayerRecruitScene,  false,  true,   true);
        AddScene(SceneType.MissionScene,        false,  true,   true);
        AddScene(SceneType.MailBoxScene,        false,  true,   true);
        AddScene(SceneType.FriendScene,         false,  false,  true);
        AddScene(SceneType.IntegrationRecordScene,    false,  true,   true);
        AddScene(SceneType.ClubScene,           false,  true,   true);
        AddScene(SceneType.RouletteScene,       false,  false,  true);
        AddScene(SceneType.OptionScene,         false,  false,  true);
        AddScene(SceneType.StepMissionScene,    false,  true,   true);
        AddScene(SceneType.SeasonScene,         false,  true,   true);
        AddScene(SceneType.VersusScene,         false,  true,   true);
        AddScene(SceneType.HomerunScene,        false,  true,   true);
        AddScene(SceneType.TurnVersusScene,     false,  true,   true);
        AddScene(SceneType.FriendShipMatchScene,     false,  false,   true);
        AddScene(SceneType.SurvivalScene,       false,  true,   true);
        AddScene(SceneType.GameModeScene,       false,  true,   true);
        AddScene(SceneType.GamePlayScene,       false,  false,  false);
        
        // AppMove is initialized after all scenes are registered, and Destroy tears it down before
        // the scene manager.
        AppMove.Initialize();

        return true;
    }

    public void Destroy()
    {
        loadScene = SceneType.None;
        asyncLoad = null;

        if (sceneMgr != null)
        {
            AppMove.Destory();
            sceneMgr.Destroy();
            sceneMgr = null;
        }
    }

    public void OnNextScene(MonoBehaviour mono, SceneType gameScene, int subType, bool force)
    {
        // Entering the play scene releases non-static bundles and unused assets, opens the loading
        // image and stops BGM. Going to login unloads all bundles. These steps run before the busy
        // check and the manager's approval, so they take effect even when the change is then
        // refused.
        switch (gameScene)
        {
            case SceneType.GamePlayScene:
                AssetLoader.UnloadUnstaticBundle();
                Resources.UnloadUnusedAssets();
                LoadingImageUI.Open();
                AppSound.StopBGMSound();
                break;
            case SceneType.LoginScene:
                AssetLoader.UnloadAll();

                break;
        }

        // A change requested while an async load is still running is dropped, not queued.
        if (asyncLoad != null && !asyncLoad.isDone)
        {
            return;
        }

        // change scene
        if (!sceneMgr.Change(gameScene, force))
        {
            // A refused change leaves subSceneType, loadScene and the listener untouched.
            return;
        }

        // save sub scene type
        SetSubSceneType(sceneMgr.previousObject as SceneInfo, subSceneType);

        // The sub type of the scene just left is stored in its SceneInfo before subSceneType is
        // overwritten here. In the other order, the new scene's value would be saved instead.
        // Example: leaving MissionScene at sub type 3 for MailBoxScene with 1 stores 3, which
        // OnPrevScene later restores.
        loadScene = sceneMgr.currentScene;
        subSceneType = subType;

        // When the current scene is None, no Unity scene is loaded, but the listener below is
        // still notified.
        if (loadScene != SceneType.None)
        {
            ActiveWaitingUI(sceneMgr.currentObject as SceneInfo);

            // loading scene
            if (force)
            {
                // Forced changes load synchronously using the enum member's name, so each
                // SceneType name must match a scene in the build. asyncLoad is not set here, so
                // the busy check does not see this load.
                LoadScene(loadScene);
            }
            else
            {
                // Runs on the current scene object. The coroutine stores the AsyncOperation that
                // the busy checks read.
                mono.StartCoroutine(LoadSceneAsync(loadScene));
            }
        }

        if (onChangeScene != null)
        {
            onChangeScene(sceneMgr.currentScene, subSceneType);
        }
    }

    public void OnPrevScene(MonoBehaviour mono, bool force)
    {
        // BGM is switched before the busy check, so this happens even when the return is refused.
        AppSound.PlayRandomBGM();

        if (asyncLoad != null && !asyncLoad.isDone)
        {
            return;
        }
            
        // change scene
        if (!sceneMgr.Return())
        {
            return;
        }

        // restore sub scene type
        int nextSubScene = GetSubSceneType(sceneMgr.currentObject as SceneInfo);

        // Restores the sub type saved in the returned-to scene's SceneInfo when it was left, or 0
        // if that scene has no SceneInfo.
        loadScene = sceneMgr.currentScene;
        subSceneType = nextSubScene;

        if (loadScene != SceneType.None)
        {
            ActiveWaitingUI(sceneMgr.currentObject as SceneInfo);

            // loading scene
            if (force)
            {
                LoadScene(loadScene);
            }
            else
            {
                mono.StartCoroutine(LoadSceneAsync(loadScene));
            }
        }

        if (onChangeScene != null)
        {
            onChangeScene(sceneMgr.currentScene, subSceneType);
        }
    }

    //----------------------------------------------------------------------------------------------
    // etc methods
    void AddScene(SceneType type, bool rootScene, bool backScene, bool waitingUI)
    {
        // The SceneInfo is the state object the manager keeps for this type, and its flags are
        // fixed here.
        sceneMgr.Add(type, new SceneInfo(type, rootScene, backScene, waitingUI));
    }

    void LoadScene(SceneType scene)
    {
        SceneManager.LoadScene(scene.ToString());
    }

    IEnumerator LoadSceneAsync(SceneType scene)
    {
        // Stores the operation before yielding, so the busy checks in OnNextScene and OnPrevScene
        // see the load for its whole duration.
        asyncLoad = SceneManager.LoadSceneAsync(scene.ToString());
        yield return asyncLoad;
    }

    //----------------------------------------------------------------------------------------------
    // sub scene type
    public void ChangeSubSceneType(int subType)
    {
        // Logs the old and new values, then notifies the listener with the same current scene and
        // the new sub type.
        Debug.LogFormat("[SCENE] {0} change sub scene ({1}>{2})", sceneMgr.currentScene.ToString(), subSceneType, subType);

        subSceneType = subType;

        if (onChangeScene != null)
        {
            onChangeScene(sceneMgr.currentScene, subSceneType);
        }
    }

    int GetSubSceneType(SceneInfo sInfo)
    {
        return (sInfo != null ? sInfo.subSceneType : 0);
    }

    void SetSubSceneType(SceneInfo sInfo, int subType)
    {
        if (sInfo != null)
        {
            sInfo.SetSubSceneType(subType);
        }
    }

    //----------------------------------------------------------------------------------------------
    // waitting ui
    void ActiveWaitingUI(SceneInfo sInfo)
    {
        // Scenes registered without waiting UI show nothing here. Push clears the waiting UI once
        // the new scene starts.
        if (sInfo != null && sInfo.isWaitingUI)
        {
            WaitingUI.Active(true, true, null);
        }
    }

    //----------------------------------------------------------------------------------------------
    // AppScene state manage class
    public class SceneInfo : TSceneManager<SceneType>.IScene, IState
    {
        /// <summary>
        /// The sub scene type starts at 0 and changes only through SetSubSceneType, which AppScene
        /// calls when this scene is left.
        /// </summary>
        public SceneInfo(SceneType type, bool rootScene, bool backScene, bool waitingUI)
        {
            sceneType = type;
            subSceneType = 0;
            isRootScene = rootScene;
            isBackScene = backScene;
            isWaitingUI = waitingUI;
        }

        public SceneType sceneType { get; private set; }
        public int subSceneType { get; private set; }
        public bool isRootScene { get; private set; }
        public bool isBackScene { get; private set; }
        public bool isWaitingUI { get; private set; }

        //------------------------------------------------------------------------------------------
        // event methods
        public void Enter()
        {
            // Enter and Exit only log, and Execute does nothing.
            Debug.Log(string.Format("[SCENE] {0} enter!", sceneType.ToString()));
        }

        public void Exit()
        {
            Debug.Log(string.Format("[SCENE] {0} exit!", sceneType.ToString()));
        }

        public void Execute()
        {
        }

        public void SetSubSceneType(int subType)
        {
            subSceneType = subType;
        }
    }
}
