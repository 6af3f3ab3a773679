/*
 * Base state for the option sub-scenes, registered in OptionSceneManager under its Type. It holds
 * the owning OptionScene and reaches the scene UI and protocol through it. The root and back flags
 * are fixed at construction. Enter reports the type to AppScene.Change, and the other hooks do
 * nothing unless overridden.
 */
using UnityEngine;

public class OptionSubScene : IState, TSceneManager<OptionSubScene.Type>.IScene
{
    /// <summary>
    /// These values also serve as tab indices in OptionSceneUI and as AppScene sub-scene numbers;
    /// Max comes after the four sub-scenes and has no panel in ActiveUI.
    /// </summary>
    public enum Type
    {
        common,
        environment,
        tutorial,
        staffroll,

        Max,
    }

    public OptionScene scene { get; private set; }
    public OptionSceneUI sceneUI { get { return scene.sceneUI; } }
    public OptionSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    public Type sceneType { get; private set; }
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }

    public OptionSubScene(OptionScene root, Type eType, bool bRootScene, bool bBackScene)
    {
        scene = root;
        sceneType = eType;

        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    public virtual void Enter()
    {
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
        return true;
    }
}
