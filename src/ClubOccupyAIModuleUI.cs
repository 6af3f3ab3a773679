using Match;

/// <summary>Panels of a club occupy match the AI plays.</summary>
public class ClubOccupyAIModuleUI : ModuleUI
{
	public ClubOccupyAIModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.ClubOccupyAI; }

	public override bool Initialize()
	{
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		sceneUI.ActiveSimulPlayUI();
		return true;
	}
}
