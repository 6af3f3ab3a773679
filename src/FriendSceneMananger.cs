/*
 * Holds the friend scene's sub-scene states on top of TStateManager, keyed by FriendSubScene.Type.
 * Initialize registers List and relation, and currentScene casts the base's current object back to
 * FriendSubScene, giving null for any other type.
 */
using UnityEngine;
using Manage;

public class FriendSceneMananger : TStateManager<FriendSubScene.Type>
{
    public FriendSceneMananger() : base(null)
    {

    }

    public FriendScene scene { get; set; }
    public FriendSceneUI sceneUI { get { return scene.sceneUI; } }

    public FriendSubScene currentScene { get { return currentObject as FriendSubScene; } }

    //------------------------------------------------

    public bool Initialize(FriendScene obj)
    {
        scene = obj;

        // A null scene returns false before any states are registered.
        if (null == scene)
            return false;

        Initialize();

        Add(FriendSubScene.Type.List, new FriendListScene(scene));
        Add(FriendSubScene.Type.relation, new FriendRelationScene(scene));

        return true;
    }

    public void Destroy()
    {
        // Because of the scene check, a second Destroy, or one after OnBack has already torn
        // things down, does nothing.
        if (null != scene)
        {
            base.Destroy();

            scene = null;
        }
    }

    //------------------------------------------------

    public bool OnBack()
    {
        // With no active state, the manager tears itself down and reports the back press as
        // unhandled.
        if (currentScene == null)
        {
            base.Destroy();
            scene = null;
            return false;
        }

        return currentScene.OnBack();
    }
}
