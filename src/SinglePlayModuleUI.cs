/*
 * Opens the panels of a hand-played match: play and action panels plus batter, runner, pitcher and
 * defender controls.
 */
using Match;

/// <summary>Panels of a single match played by hand.</summary>
public class SinglePlayModuleUI : ModuleUI
{
	public SinglePlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.Single; }

	public override bool Initialize()
	{
		// If the base module fails, no panel is opened.
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		sceneUI.ActiveActionPlayUI();
		sceneUI.ActiveBatterControl();
		sceneUI.ActiveRunnerControl();
		sceneUI.ActivePitcherControl();
		sceneUI.ActiveDefenderControl();
		return true;
	}
}
