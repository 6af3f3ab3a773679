/*
 * Staff roll sub-scene: Enter shows its panel through the scene UI and refreshes it, and Exit
 * hides the panel and drops the reference.
 */
using UnityEngine;
using Manage;

public class OptionStaffRoll : OptionSubScene
{
    private OptionStaffRollUI ui = null;

    public OptionStaffRoll(OptionScene root, bool bRootScene, bool bBackScene) : base(root,Type.staffroll, bRootScene, bBackScene)
    {

    }

    public override void Enter()
    {
        base.Enter();
        AppScene.Change((int)sceneType);

        ui = sceneUI.ActiveUI(OptionSubScene.Type.staffroll) as OptionStaffRollUI;
        ui.Refresh();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(OptionSubScene.Type.staffroll);
        ui = null;

        base.Exit();
    }

    /// <summary>
    /// Only valid between Enter and Exit, because ui is null outside that span.
    /// </summary>
    public void Refresh()
    {
        ui.Refresh();
    }
}
