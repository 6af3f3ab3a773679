/*
 * Sets up the panels for a hand-played versus match: the shared play panel, the action and versus
 * panels, and the batter, runner, pitcher and defender controls.
 */
using Match;

/// <summary>Panels of a versus match played by hand.</summary>
public class NetPlayModuleUI : ModuleUI
{
	public NetPlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.Network; }

	public override bool Initialize()
	{
		// If the base setup fails, it returns false without turning on any panel.
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		sceneUI.ActiveActionPlayUI();
		sceneUI.ActiveVersusPlayUI();
		sceneUI.ActiveBatterControl();
		sceneUI.ActiveRunnerControl();
		sceneUI.ActivePitcherControl();
		sceneUI.ActiveDefenderControl();
		return true;
	}
}
