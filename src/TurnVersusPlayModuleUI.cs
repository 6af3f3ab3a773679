/*
 * Sets up a turn versus match screen by turning on the play, action and turn versus panels and the
 * batter, runner, pitcher and defender controls.
 */
using Match;

/// <summary>Panels of a turn versus match.</summary>
public class TurnVersusPlayModuleUI : ModuleUI
{
	public TurnVersusPlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.TurnVersus; }

	public override bool Initialize()
	{
		// A failed base setup stops here, with no panel turned on.
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		sceneUI.ActiveActionPlayUI();
		sceneUI.ActiveTurnVersusPlayUI();
		sceneUI.ActiveBatterControl();
		sceneUI.ActiveRunnerControl();
		sceneUI.ActivePitcherControl();
		sceneUI.ActiveDefenderControl();
		return true;
	}
}
