/*
 * Sub-scene manager for the option scene, built on TSceneManager keyed by OptionSubScene.Type.
 * Initialize stores the owning scene, runs the base setup and registers the four sub-scenes, each
 * created with bRootScene false and bBackScene true. It returns false without registering anything
 * when the scene is null.
 */
using UnityEngine;
using Net;

public class OptionSceneManager : TSceneManager<OptionSubScene.Type>
{
    public OptionScene scene { get; set; }
    public OptionSceneUI sceneUI { get { return scene.sceneUI; } }

    public OptionSceneManager() : base(null, 8) { }

    public bool Initialize(OptionScene obj)
    {
        scene = obj;
        if (null == scene)
        {
            return false;
        }

        Initialize();

        Add(OptionSubScene.Type.common, new OptionCommon(scene, false, true));
        Add(OptionSubScene.Type.environment, new OptionEnvironment(scene, false, true));
        Add(OptionSubScene.Type.tutorial, new OptionTutorial(scene, false, true));
        Add(OptionSubScene.Type.staffroll, new OptionStaffRoll(scene, false, true));

        return true;
    }

    /// <summary>
    /// Base teardown runs only while a scene is held, and scene is then cleared, so a second
    /// Destroy does nothing.
    /// </summary>
    public void Destroy()
    {
        if (null != scene)
        {
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        return Return();
    }
}
