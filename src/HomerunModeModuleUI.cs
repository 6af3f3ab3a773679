/*
 * Module for a homerun mode run, showing the mode's play panel and the batter controls.
 */
using Match;

/// <summary>Panels of the homerun mode (batting only).</summary>
public class HomerunModeModuleUI : ModuleUI
{
	public HomerunModeModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.HomerunMode; }

	public override bool Initialize()
	{
		// A failed base setup stops here.
		if (!base.Initialize())
			return false;
		sceneUI.ActiveHRModePlayUI();
		sceneUI.ActiveBatterControl();
		return true;
	}
}
