using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player trade screen: the guide, and the offers suggested for the cards given.
/// </summary>
public class PlayerTradeSceneUI : UIBase
{
	[SerializeField] GameObject group_Guide = null;
	[SerializeField] GameObject group_Suggest = null;
	[SerializeField] UILabel label_SuggestCount = null;

	public bool isReOffer { get; private set; }

	public void Apply(List<TradeSuggestData> suggests)
	{
		UIUtil.SetLabel(label_SuggestCount, suggests.Count.ToString());
	}

	public void SetActiveSuggest(bool active, bool reOffer)
	{
		isReOffer = reOffer;
		UIUtil.SetActive(group_Suggest, active);
	}

	public void SetActiveGuideGroup(bool active)
	{
		UIUtil.SetActive(group_Guide, active);
	}
}
