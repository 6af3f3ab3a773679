/*
 * Manages the survival scene's sub-scene UIs in slots. It activates or deactivates the main,
 * select or lobby UI, using SurvivalSubScene.Type cast to int as the slot index and loading each
 * UI from its Survival resource path under this gameObject.
 */
using UnityEngine;
using System;

public class SurvivalSceneUI : UIManager
{
    public override void Init()
    {
        // Slots are reserved before base.Init runs.
        NewBases(4);

        base.Init();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();  // unload resources
    }

    #region ch
    /// <summary>
    /// Types other than the three listed return null and activate nothing. InActiveUI likewise
    /// ignores them.
    /// </summary>
    public UIBase ActiveUI(SurvivalSubScene.Type type)
    {
        switch (type)
        {
            case SurvivalSubScene.Type.Main:    return Active<SurvivalMainSceneUI>((int)SurvivalSubScene.Type.Main, new UIResc("Survival/SurvivalMainSceneUI"), gameObject);
            case SurvivalSubScene.Type.Select:  return Active<SurvivalSelectSceneUI>((int)SurvivalSubScene.Type.Select, new UIResc("Survival/SurvivalSelectSceneUI"), gameObject);
            case SurvivalSubScene.Type.Lobby:   return Active<SurvivalLobbySceneUI>((int)SurvivalSubScene.Type.Lobby, new UIResc("Survival/SurvivalLobbySceneUI"), gameObject);
        }

        return null;
    }

    public void InActiveUI(SurvivalSubScene.Type type)
    {
        switch (type)
        {
            case SurvivalSubScene.Type.Main:    Inactive<SurvivalMainSceneUI>((int)SurvivalSubScene.Type.Main); break;
            case SurvivalSubScene.Type.Select:  Inactive<SurvivalSelectSceneUI>((int)SurvivalSubScene.Type.Select); break;
            case SurvivalSubScene.Type.Lobby:   Inactive<SurvivalLobbySceneUI>((int)SurvivalSubScene.Type.Lobby); break;
        }
    }
    #endregion
}
