/*
 * Base for every club sub-scene. It keeps the root ClubScene and its own Type, and reaches the
 * root's UI, manager, protocol and the club singletons through getters. Enter logs and passes the
 * Type's integer value to AppScene.Change, and Exit logs. Execute and OnBack are empty defaults
 * for subclasses to override.
 */
using UnityEngine;

public class ClubSubScene : IState
{
    /// <summary>
    /// Values run from 0 to 7 in this order, and Enter passes them as integers to AppScene.Change.
    /// Max is not registered as a sub-scene by ClubSceneManager.
    /// </summary>
    public enum Type
    {
        Main = 0,
        Search,
        OccupyMain,
        OccupyField,
        OccupyMatchStart,
        OccupyMatchSimul,
        OccupyMatchFinish,
        OccupyMatchResult,

        Max,
    }

    public ClubScene scene { get; private set; }
    public ClubSceneUI sceneUI { get { return scene.sceneUI; } }
    public ClubSceneManager sceneMgr { get { return scene.sceneMgr; } }
    public ClubSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    public ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    public Club.OccupyManager occupyMgr { get { return clubMgr.occupyMgr; } }

    public ClubSubScene.Type sceneType { get; private set; }

    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }

    /// <summary>
    /// Both flags start false and have private setters.
    /// </summary>
    public ClubSubScene(ClubScene root, Type type)
    {
        this.scene = root;
        this.sceneType = type;

        this.isRootScene = false;
        this.isBackScene = false;
    }

    public virtual void Enter()
    {
        Debug.Log(string.Format("[CLUB] sub.scene.{0} enter!", this.sceneType.ToString()));

        AppScene.Change((int)this.sceneType);
    }

    public virtual void Exit()
    {
        Debug.Log(string.Format("[CLUB] sub.scene.{0} exit!", this.sceneType.ToString()));
    }

    public virtual void Execute()
    {
    }

    /// <summary>
    /// The default false makes ClubScene.OnBack report that back was not handled.
    /// </summary>
    public virtual bool OnBack()
    {
        return false;
    }
}
