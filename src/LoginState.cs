/*
 * Base class for login sequence states. It holds the state manager and the scene, reaches the
 * scene's UI and protocol through the scene, and logs Enter and Exit with the current state. Its
 * ChangeState returns false when there is no manager.
 */
using UnityEngine;

public class LoginState : ILoginState, IState
{
    public TStateManager<LoginSceneSeq> stateMgr { get; private set; }
    public LoginScene sceneMgr { get; private set; }
    /// <summary>
    /// Both properties read through the scene on each access, so they return null after
    /// LoginScene.Destroy clears its fields.
    /// </summary>
    protected LoginSceneUI sceneUI { get { return this.sceneMgr.sceneUI; } }
    protected LoginSceneProtocol protocol { get { return this.sceneMgr.sceneProtocol; } }

    public LoginState(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
    {
        this.stateMgr = stateManager;
        this.sceneMgr = sceneManager;
    }

    public virtual void Enter()
    {
        Debug.Log(">>> LoginState :: Enter >>> LoginSceneSeq : " + this.stateMgr.currentState.ToString());
    }

    public virtual void Execute()
    {

    }

    public virtual void Exit()
    {
        Debug.Log(">>> LoginState :: Exit >>> LoginSceneSeq : " + this.stateMgr.currentState.ToString());
    }

    protected bool ChangeState(LoginSceneSeq eState, bool forced = false)
    {
        // The forced flag is passed through unchanged.
        return (null != this.stateMgr) ? this.stateMgr.ChangeState(eState, forced) : false;
    }
}
