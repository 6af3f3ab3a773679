using System.Collections.Generic;

/// <summary>
/// Player trade sub-scene of team management: cards of the inventory (unlocked, out of the
/// roster) chosen for a trade, the offers the server suggests for them and the choice among them.
/// </summary>
public class PlayerTradeScene : TeamManageSubScene
{
	public PlayerTradeScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, TeamManageSubScene.Type.PlayerTrade, bRootScene, bBackScene)
	{
	}

	public PlayerTradeSceneUI uiTradeScene { get; private set; }

	List<TradeSuggestData> suggestList = new List<TradeSuggestData>();
	readonly List<int> selected = new List<int>();

	public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(sceneType), null, -1, false);
		uiTradeScene = sceneUI.ActivePlayerTradeUI();
		if (uiTradeScene != null)
		{
			uiTradeScene.onClickCard = OnClickCard;
			uiTradeScene.onClickTrade = OnClickTrade;
			uiTradeScene.onClickSuggest = OnClickSuggest;
			uiTradeScene.onClickReOffer = OnClickReOffer;
		}
		selected.Clear();
		Apply();
		// Offers left from an earlier visit come back through the offer check.
		sceneProtocol.OnSend_R_TEAMCARD_OFFER_CHECK();
	}

	public override void Exit()
	{
		uiTradeScene = null;
		sceneUI.InactivePlayerTradeUI();
		base.Exit();
	}

	public override void Adjust() { Apply(); }

	/// <summary>The cards that can be given: out of the roster and not locked.</summary>
	public List<PlayerBase> GetTradablePlayers()
	{
		return cardMgr.GetNonRosterPlayers().FindAll(p => !p.isLock);
	}

	public void Apply()
	{
		List<PlayerBase> tradable = GetTradablePlayers();
		selected.RemoveAll(uID => !tradable.Exists(p => p.uniqueID == uID));
		if (uiTradeScene != null) uiTradeScene.Apply(tradable, suggestList, selected);
	}

	public void SetSuggestList(List<TradeSuggestData> list)
	{
		suggestList = (list != null) ? list : new List<TradeSuggestData>();
		Apply();
	}

	public void SetActive_SuggestUI(bool active, bool isReOffer)
	{
		if (!active) suggestList = new List<TradeSuggestData>();
		if (uiTradeScene != null) uiTradeScene.SetActiveSuggest(active, isReOffer);
	}

	void OnClickCard(int uID)
	{
		if (!selected.Remove(uID) && GetTradablePlayers().Exists(p => p.uniqueID == uID)) selected.Add(uID);
		Apply();
	}

	void OnClickTrade()
	{
		if (0 < suggestList.Count) { MessageUI.Active(925264); return; }	// an offer waits to be chosen
		if (selected.Count == 0) { MessageUI.Active(925734); return; }
		sceneProtocol.OnSend_R_TEAMCARD_TRADE(0, 0, 0, 0, new List<int>(selected));
	}

	void OnClickSuggest(int index)
	{
		TradeSuggestData data = suggestList.Find(s => s.btOfferIndex == index);
		if (data == null) return;
		sceneProtocol.OnSend_R_TEAMCARD_TRADE_SELECT(data.btOfferIndex);
	}

	void OnClickReOffer(int isCash)
	{
		if (suggestList.Count == 0) return;
		sceneProtocol.OnSend_R_TEAMCARD_TRADE_REOFFER((byte)(isCash != 0 ? 1 : 0));
	}
}
