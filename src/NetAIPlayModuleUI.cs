using Match;

/// <summary>Panels of a versus match the AI plays.</summary>
public class NetAIPlayModuleUI : ModuleUI
{
	public NetAIPlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.NetworkAI; }

	public override bool Initialize()
	{
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		sceneUI.ActiveSimulPlayUI();
		sceneUI.ActiveVersusPlayUI();
		return true;
	}
}
