/*
 * Registers the Main, Select and Lobby sub-scenes under their type keys. Back navigation asks the
 * current sub-scene first and falls back to the base Return.
 */
using UnityEngine;

public class SurvivalSceneManager : TSceneManager<SurvivalSubScene.Type>
{
    public SurvivalSceneManager() : base(null, 8)
    {
    }

    public SurvivalScene scene { get; private set; }
    public SurvivalSceneUI sceneUI { get { return scene.sceneUI; } }

    public bool Initialize(SurvivalScene obj)
    {
        scene = obj;
        if (null == scene)
        {
            Debug.LogError("[Survival] scene object is not!");
            return false;
        }

        base.Initialize();

        // 시작 : 메인..
        Add(SurvivalSubScene.Type.Main, new SurvivalMainScene(scene));
        Add(SurvivalSubScene.Type.Select, new SurvivalSelectScene(scene));

        Add(SurvivalSubScene.Type.Lobby, new SurvivalLobbyScene(scene));

        return true;
    }

    /// <summary>
    /// Guarded by scene, so a second call does nothing.
    /// </summary>
    public new void Destroy()
    {
        if (scene != null)
        {
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        SurvivalSubScene menu = currentObject as SurvivalSubScene;
        // A sub-scene that handles back itself stops the fallback to Return.
        if (menu != null && menu.OnBack()) return true;

        return Return();
    }
}
