/*
 * Module for homerun derby play: it shows the derby panel and the batter controls.
 */
using Match;

/// <summary>Panels of the homerun derby (batting only).</summary>
public class HomerunDerbyModuleUI : ModuleUI
{
	public HomerunDerbyModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.HomerunDerby; }

	public override bool Initialize()
	{
		// A failed base setup stops here, with neither shown.
		if (!base.Initialize())
			return false;
		sceneUI.ActiveHRDerbyPlayUI();
		sceneUI.ActiveBatterControl();
		return true;
	}
}
