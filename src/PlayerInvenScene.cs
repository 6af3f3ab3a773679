/// <summary>
/// Player inventory sub-scene of team management: the cards not in the roster.
/// </summary>
public class PlayerInvenScene : TeamManageSubScene
{
	public PlayerInvenScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, TeamManageSubScene.Type.PlayerInven, bRootScene, bBackScene)
	{
	}

	public PlayerInvenSceneUI uiInvenScene { get; private set; }

	public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(sceneType), null, -1, false);
		uiInvenScene = sceneUI.ActivePlayerInventoryUI();
		Apply();
	}

	public override void Exit()
	{
		uiInvenScene = null;
		sceneUI.InactivePlayerInventoryUI();
		base.Exit();
	}

	/// <summary>
	/// Redraws the list from the card manager.
	/// </summary>
	public void Apply()
	{
		if (uiInvenScene != null) uiInvenScene.Apply(Singleton<CardManager>.Inst.GetNonRosterPlayers());
	}
}
