/*
 * PlayerAddStat filter popup with a batter item group and a pitcher item group. Init initializes
 * both groups, sends every item's click through OnClickType to this popup's onClickType, and then
 * sets the fixed labels. Apply shows the popup and refreshes each group against the same
 * terms.lstTypes, so a stat in the list is marked in whichever group holds an item for it.
 */
using System;
using UnityEngine;


/// <summary>
/// 경매 - 세부설정 - 추가능력치
/// AuctionFilterStatusPopUI.cs
/// </summary>
public class AuctionFilterStatusPopUI : UIBase
{
	public Action<PlayerAddStat> onClickType;
	[SerializeField]
	FilterStatusItemUI[] batters;
	[SerializeField]
	FilterStatusItemUI[] pitchers;

	public override void Init()
	{
		base.Init();

		if(batters != null && 0 < batters.Length)
		{
			foreach(var data in batters)
			{
				data.Init();
				data.onClickType = OnClickType;
			}
		}
		if(pitchers != null && 0 < pitchers.Length)
		{
			foreach(var data in pitchers)
			{
				data.Init();
				data.onClickType = OnClickType;
			}
		}

		SetStaticUI();
		
	}

	/// <summary>
	/// This popup has no PlayerFilterTerms overload, so the caller passes the status terms
	/// directly.
	/// </summary>
	public void Apply(PlayerFilterTerms.PlayerStatus terms)
	{
		SetActive(true);

		SetBatterGroup(terms);
		SetPitcherGroup(terms);
	}

	void SetBatterGroup(PlayerFilterTerms.PlayerStatus terms)
	{
		if(batters != null && 0 < batters.Length)
		{
			foreach(var data in batters)
			{
				data.Apply(terms.lstTypes);
			}
		}
	}

	void SetPitcherGroup(PlayerFilterTerms.PlayerStatus terms)
	{
		if(pitchers != null && 0 < pitchers.Length)
		{
			foreach(var data in pitchers)
			{
				data.Apply(terms.lstTypes);
			}
		}
	}

	/// <summary>
	/// Both groups share this relay, so the listener cannot tell which group was clicked.
	/// </summary>
	void OnClickType(PlayerAddStat type)
	{
		if(onClickType != null)
		{
			onClickType(type);
		}
	}

	void SetStaticUI()
	{
		UIUtil.SetLabel(this.transform, "LabelGx_Title", 933333);
		UIUtil.SetLabel(this.transform, "LabelGx_DetailDesc", 933341);
		UIUtil.SetLabel(this.transform, "LabelGx_BatterDesc", 933307);
		UIUtil.SetLabel(this.transform, "LabelGx_PitcherDesc", 933308);
	}
}
