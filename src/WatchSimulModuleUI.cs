using Match;

/// <summary>Panels of watching another match in simulation view.</summary>
public class WatchSimulModuleUI : ModuleUI
{
	public WatchSimulModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.WatchSimul; }

	public override bool Initialize()
	{
		if (!base.Initialize())
			return false;
		sceneUI.ActiveWatchSimulUI();
		return true;
	}
}
