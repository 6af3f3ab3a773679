using Match;

/// <summary>Panels of a versus match the user views: a watcher's action panels are the watch ones
/// (WatchActionUI, whose chat shows what the match's watchers send, and the pitch zone).</summary>
public class NetViewPlayModuleUI : ModuleUI
{
	public NetViewPlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.NetworkView; }

	public override bool Initialize()
	{
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		if (sceneUI.gameMgr.isWatch)
		{
			sceneUI.ActiveWatchActionUI();
			sceneUI.ActiveWatchPitchZoneUI();
		}
		else
			sceneUI.ActiveActionPlayUI();
		sceneUI.ActiveVersusPlayUI();
		return true;
	}
}
