/*
 * Option sub-scene that, on Enter, switches the app scene, activates the environment UI and
 * refreshes it, and on Exit deactivates it again. Refresh forwards to that UI, so it only works
 * between Enter and Exit.
 */
using UnityEngine;

public class OptionEnvironment : OptionSubScene
{
    OptionEnvironmentUI ui;

    public OptionEnvironment(OptionScene root, bool bRootScene, bool bBackScene) : base(root, OptionSubScene.Type.environment, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

		AppScene.Change((int)sceneType);

        ui = sceneUI.ActiveUI(OptionSubScene.Type.environment) as OptionEnvironmentUI;
        ui.Refresh();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(OptionSubScene.Type.environment);
        ui = null;

        base.Exit();
    }

    public void Refresh()
    {
        ui.Refresh();
    }
}
