/*
 * Opens only the play and action panels, with no player controls; nothing opens when the base
 * Initialize fails.
 */
using Match;

/// <summary>Panels of a single match the user watches.</summary>
public class SingleViewPlayModuleUI : ModuleUI
{
	public SingleViewPlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.SingleView; }

	public override bool Initialize()
	{
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		sceneUI.ActiveActionPlayUI();
		return true;
	}
}
