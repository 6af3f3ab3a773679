using Match;

/// <summary>Panels of a versus match the user watches.</summary>
public class NetViewPlayModuleUI : ModuleUI
{
	public NetViewPlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.NetworkView; }

	public override bool Initialize()
	{
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		sceneUI.ActiveActionPlayUI();
		sceneUI.ActiveVersusPlayUI();
		return true;
	}
}
