/*
 * Registers itself with AppScene on Start, then creates the manager, activates its UI and the
 * shared top and bottom bars, creates the protocol, and enters the sub-scene state given by
 * AppScene.Inst.subSceneType. Every state change ends in sceneMgr.ChangeState, whether it comes
 * from the UI's stateChangeAction, OnMove or StateChange. OnDestroy releases the protocol, then
 * the manager, then the UI.
 */
using UnityEngine;

public class MailBoxScene : MonoBehaviour, IScene
{
    public MailBoxSceneUI sceneUI { get; private set; }
    public MailBoxSceneProtocol sceneProtocol { get; private set; }
    public MailBoxSceneManager sceneMgr { get; private set; }

    void Start()
    {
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

        if (null != sceneUI)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    bool Initialize()
    {
        sceneMgr = new MailBoxSceneManager();
        if (!sceneMgr.Initialize(this))
        {
        }

        sceneUI = MainUI.ActiveUI<MailBoxSceneUI>(UI.MailBoxScene, new UIResc("MailBox/MailBoxSceneUI"));
        sceneUI.stateChangeAction = StateChange;

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(981009));
        MainTopUI.Active(true);

        sceneProtocol = new MailBoxSceneProtocol();
        sceneProtocol.Initialize(this);

        // force defaults to true, so the starting state is entered even if the manager already
        // reports it as current.
        StateChange((MailBoxSubScene.Type) Singleton<AppScene>.Inst.subSceneType);

        return true;
    }

    public bool OnBack()
    {
        return false;
    }

    public bool OnMove(int subScene)
    {
        // Before Initialize has created the manager, moves are refused.
        if (sceneMgr == null)
            return false;

        sceneMgr.ChangeState((MailBoxSubScene.Type) subScene);
        return true;
    }

    public void StateChange(MailBoxSubScene.Type type, bool force = true)
    {
        // When force is false, a request for the state that is already current is dropped.
        if (!force && sceneMgr.currentState == type)
            return;
        sceneMgr.ChangeState(type);
    }
}
