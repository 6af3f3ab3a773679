using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player trade screen: the guide, the cards that can be given (a tap picks one or takes the pick
/// back), the cards picked to give, and the offers suggested for them.
/// </summary>
public class PlayerTradeSceneUI : UIBase
{
	[SerializeField] GameObject group_Guide = null;
	[SerializeField] GameObject group_Suggest = null;
	[SerializeField] UILabel label_SuggestCount = null;
	[SerializeField] UILabel label_SelectCount = null;
	[SerializeField] PlayerTradeSuggestUI uiSuggest = null;   // the offers, what each gives
	[SerializeField] PlayerTradeListUI lstTradable = null;
	[SerializeField] PlayerTradeTargetListUI uiTargetList = null;   // the cards picked

	List<TradeSuggestData> suggests = new List<TradeSuggestData>();

	public bool isReOffer { get; private set; }

	public dgOnUIEventArg1 onClickCard;
	public Action onClickTrade;
	public dgOnUIEventArg1 onClickSuggest;
	public dgOnUIEventArg1 onClickReOffer;

	public override void Init()
	{
		base.Init();
		if (null != uiSuggest) uiSuggest.Init();
		if (null != uiTargetList)
		{
			uiTargetList.dgOnClickCard = OnClickCard;
			uiTargetList.Init();
			uiTargetList.Setup();
		}
	}

	public void Apply(List<PlayerBase> tradable, List<TradeSuggestData> suggests, List<int> picked)
	{
		this.suggests = suggests;
		UIUtil.SetLabel(label_SuggestCount, suggests.Count.ToString());
		UIUtil.SetLabel(label_SelectCount, picked.Count.ToString());
		if (null != lstTradable)
		{
			lstTradable.Apply(tradable, null, OnClickCard);
			lstTradable.SetMarks(picked, false);
		}
		if (null != uiTargetList) uiTargetList.Apply(tradable.FindAll(p => picked.Contains(p.uniqueID)));
	}

	public void SetActiveSuggest(bool active, bool reOffer)
	{
		isReOffer = reOffer;
		UIUtil.SetActive(group_Suggest, active);
		if (active && null != uiSuggest) uiSuggest.Apply(suggests, OnClickSuggest, OnClickReOffer, reOffer);
	}

	public void SetActiveGuideGroup(bool active)
	{
		UIUtil.SetActive(group_Guide, active);
	}

	/// <summary>A card of the inventory tapped: picked to give, or unpicked.</summary>
	public void OnClickCard(int uID) { if (null != onClickCard) onClickCard(uID); }
	public void OnClickTrade() { if (null != onClickTrade) onClickTrade(); }
	/// <summary>An offer (its index in the suggest list) chosen.</summary>
	public void OnClickSuggest(int index) { if (null != onClickSuggest) onClickSuggest(index); }
	/// <summary>New offers asked for, paid in cash (1) or points (0); the offers' New offer button passes its offer count.</summary>
	public void OnClickReOffer(int isCash) { if (null != onClickReOffer) onClickReOffer(isCash); }
}
