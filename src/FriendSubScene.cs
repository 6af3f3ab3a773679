/*
 * Base state for the friend sub-scenes. It holds the owning FriendScene and its type, exposes that
 * scene's UI and protocol, and on Enter reports its type to AppScene as an int. The other hooks do
 * nothing unless overridden.
 */
using UnityEngine;

public class FriendSubScene : IState
{
    public FriendSubScene(FriendScene root, Type eType)
    {
        scene = root;
        sceneType = eType;
    }

    public FriendScene scene { get; private set; }
    public FriendSceneUI sceneUI { get { return scene.sceneUI; } }
    public FriendSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    public Type sceneType { get; private set; }

    public virtual void Enter()
    {
        AppScene.Change((int)sceneType); // 씬 정보를 전환 시키기
    }

    public virtual void Exit()
    {

    }

    public virtual void Execute()
    {

    }

    public virtual bool OnBack() { return false; }

    //------------------

    public enum Type
    {
        List,
        relation,
        Invite,

        Max
    }
}
