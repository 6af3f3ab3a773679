using System.Collections.Generic;

/// <summary>
/// Player trade sub-scene of team management: cards chosen for a trade, the offers the server
/// suggests and the choice among them.
/// </summary>
public class PlayerTradeScene : TeamManageSubScene
{
	public PlayerTradeScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, TeamManageSubScene.Type.PlayerTrade, bRootScene, bBackScene)
	{
	}

	public PlayerTradeSceneUI uiTradeScene { get; private set; }

	List<TradeSuggestData> suggestList = new List<TradeSuggestData>();

	public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(sceneType), null, -1, false);
		uiTradeScene = sceneUI.ActivePlayerTradeUI();
		Apply();
	}

	public override void Exit()
	{
		uiTradeScene = null;
		sceneUI.InactivePlayerTradeUI();
		base.Exit();
	}

	public void Apply()
	{
		if (uiTradeScene != null) uiTradeScene.Apply(suggestList);
	}

	public void SetSuggestList(List<TradeSuggestData> list)
	{
		suggestList = (list != null) ? list : new List<TradeSuggestData>();
		Apply();
	}

	public void SetActive_SuggestUI(bool active, bool isReOffer)
	{
		if (uiTradeScene != null) uiTradeScene.SetActiveSuggest(active, isReOffer);
	}
}
