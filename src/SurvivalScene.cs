/*
 * Acts as the root of the survival scene. On Start it registers with AppScene, then builds the
 * protocol, the sub-scene manager and the scene UI, and finally asks for survival info. OnDestroy
 * releases these again, and back navigation is forwarded to the sub-scene manager.
 */
using Manage;
using UnityEngine;

public class SurvivalScene : MonoBehaviour, IScene
{
    public SurvivalSceneProtocol sceneProtocol { get; private set; }
    public SurvivalSceneManager sceneMgr { get; private set; }
    public SurvivalSceneUI sceneUI { get; private set; }

    public SurvivalManager survivalMgr { get { return Singleton<SurvivalManager>.Inst; } }

    void Start()
    {
        // The scene is pushed before Initialize, so it is registered before any of its parts
        // exist.
        AppScene.Push(this);

        Initialize();
    }

    void OnDestroy()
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
            // Main UIs are cleaned only when this scene created its UI.
            MainUI.CleanUIs();
        }
    }

    bool Initialize()
    {
        sceneProtocol = new SurvivalSceneProtocol();
        sceneProtocol.Initialize(this);

        sceneMgr = new SurvivalSceneManager();
        sceneMgr.Initialize(this);

        sceneUI = MainUI.ActiveUI<SurvivalSceneUI>(UI.SurvivalScene, new UIResc("Survival/SurvivalSceneUI"));

        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(917000));
        MainTopUI.Active();

        // 요청시, 시작, UI작업을 위해.. 로비에서 정보를 요청
        sceneProtocol.OnSend_R_SURVIVAL_INFO();

        return true;
    }

    public bool OnBack()
    {
        if (sceneMgr == null) return false;

        return sceneMgr.OnBack();
    }

    public bool OnMove(int subScene)
    {
        // The subScene argument is ignored. The result is true whenever the manager exists.
        if (sceneMgr == null) return false;

        return true;
    }
}
