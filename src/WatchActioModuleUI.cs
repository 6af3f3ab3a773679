/*
 * Runs the base setup for the action watch module, and only if that succeeds turns on the watch
 * action and pitch zone panels.
 */
using Match;

/// <summary>Panels of watching another match in action view.</summary>
public class WatchActioModuleUI : ModuleUI
{
	public WatchActioModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.WatchAction; }

	public override bool Initialize()
	{
		if (!base.Initialize())
			return false;
		sceneUI.ActiveWatchActionUI();
		sceneUI.ActiveWatchPitchZoneUI();
		return true;
	}
}
