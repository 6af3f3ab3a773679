/*
 * Position filter popup. Init initializes each item, routes its clicks through OnClickType to this
 * popup's onClickType, and sets the fixed labels. Apply shows the popup and lets every item mark
 * itself selected when its PlayerPosition is in the terms' list. Init must run first, or item
 * clicks are not relayed.
 */
using System;
using UnityEngine;


/// <summary>
/// 경매 - 세부설정 - 포지션
/// AuctionFilterPositionPopUI.cs
/// </summary>
public class AuctionFilterPositionPopUI : UIBase
{
	public Action<PlayerPosition> onClickType;

	[SerializeField]
	FilterPositionItemUI[] positions;

	public override void Init()
	{
		base.Init();

		if(positions != null && 0 < positions.Length)
		{
			foreach(var data in positions)
			{
				data.Init();
				data.onClickType = OnClickType;
			}
		}

		SetStaticUI();
	}

	/// <summary>
	/// Null terms do nothing, and the popup is not shown.
	/// </summary>
	public void Apply(PlayerFilterTerms terms)
	{
		if(terms != null)
		{
			Apply(terms.positionTerms);
		}
	}

	public void Apply(PlayerFilterTerms.PositionTerms terms)
	{
		SetActive(true);

		if(positions != null && 0 < positions.Length)
		{
			foreach(var data in positions)
			{
				data.Apply(terms.lstTypes);
			}
		}
	}

	/// <summary>
	/// With no listener set, a click is dropped silently.
	/// </summary>
	public void OnClickType(PlayerPosition type)
	{
		if(onClickType != null)
		{
			onClickType(type);
		}
	}

	void SetStaticUI()
	{
		UIUtil.SetLabel(this.transform, "LabelGx_Title", 933337);
		UIUtil.SetLabel(this.transform, "LabelGx_DetailDesc", 933345);
		UIUtil.SetLabel(this.transform, "LabelGx_PositionDesc", 933321);
	}
}
