/*
 * Sets up the tutorial match module: once the base module initializes, it turns on the game-play
 * and action-play panels and all four control panels.
 */
using Match;

/// <summary>Panels of the tutorial match.</summary>
public class TutorialModeulUI : ModuleUI
{
	public TutorialModeulUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.Tutorial; }

	public override bool Initialize()
	{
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
