/*
 * Serves as the base for survival sub-scenes. It holds the root scene, the sub-scene type and two
 * flags, and reads the UI, manager and protocol through that scene, so they are valid only while
 * the scene's own properties are set.
 */
using UnityEngine;

public class SurvivalSubScene : IState, TSceneManager<SurvivalSubScene.Type>.IScene
{
    public enum Type
    {
        Main,
        Select,
        Lobby,
        Result,
        Max
    }

    public SurvivalSubScene(SurvivalScene root, Type type, bool bRootScene, bool bBackScene)
    {
        scene = root;
        sceneType = type;

        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    public SurvivalScene scene { get; private set; }
    public SurvivalSceneUI sceneUI { get { return scene.sceneUI; } }
    public SurvivalSceneManager sceneMgr { get { return scene.sceneMgr; } }
    public SurvivalSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    public SurvivalManager survivalMgr { get { return Singleton<SurvivalManager>.Inst; } }

    public Type sceneType { get; private set; }
    public bool isRootScene { get; private set; }   // 이 시점을 씬맨져가 관리할 것인지의 여부
    public bool isBackScene { get; private set; }

    public virtual void Enter()
    {
        // Reports the type to AppScene as its enum number; for example, Lobby gives 2.
        AppScene.Change((int)sceneType);
    }

    public virtual void Exit()
    {
    }

    public virtual void Execute()
    {
    }

    public virtual bool OnBack()
    {
        // Returning false makes SurvivalSceneManager.OnBack fall back to Return.
        return false;
    }
}
