using Match;

/// <summary>Panels of a single match the AI plays (simulation view).</summary>
public class SingleAIPlayModuleUI : ModuleUI
{
	public SingleAIPlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.SingleAI; }

	public override bool Initialize()
	{
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		sceneUI.ActiveSimulPlayUI();
		return true;
	}
}
