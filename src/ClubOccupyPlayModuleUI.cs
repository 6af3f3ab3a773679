/*
 * Play module for a hand-played club occupy match: after the base setup it turns on the game play
 * UI, the action UI, and the batter, runner, pitcher and defender controls.
 */
using Match;

/// <summary>Panels of a club occupy match played by hand.</summary>
public class ClubOccupyPlayModuleUI : ModuleUI
{
	public ClubOccupyPlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.ClubOccupy; }

	public override bool Initialize()
	{
		// If the base setup fails, no panel is turned on.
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
