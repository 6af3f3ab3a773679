using Match;

/// <summary>Panels of a club occupy match the user watches.</summary>
public class ClubOccupyViewModuleUI : ModuleUI
{
	public ClubOccupyViewModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.ClubOccupyView; }

	public override bool Initialize()
	{
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		sceneUI.ActiveActionPlayUI();
		return true;
	}
}
