using Match;

/// <summary>Panels of a versus match the AI plays: a watcher's simulation panels are the watch ones
/// (WatchSimulUI, whose chat shows what the match's watchers send).</summary>
public class NetAIPlayModuleUI : ModuleUI
{
	public NetAIPlayModuleUI(GamePlaySceneUI sceneUI) : base(sceneUI) { }

	public override PlayModuleType GetModuleType() { return PlayModuleType.NetworkAI; }

	public override bool Initialize()
	{
		if (!base.Initialize())
			return false;
		sceneUI.ActiveGamePlayUI();
		if (sceneUI.gameMgr.isWatch)
			sceneUI.ActiveWatchSimulUI();
		else
			sceneUI.ActiveSimulPlayUI();
		sceneUI.ActiveVersusPlayUI();
		return true;
	}
}
