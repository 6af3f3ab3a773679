/*
 * Special-motion filter popup that works like the position popup but is keyed by
 * PlayerFilter.CheckType. Init initializes each item, points its click at OnClickType and sets the
 * fixed labels. Apply shows the popup and has every item compare its own CheckType against
 * terms.lstTypes. Init must run before clicks can reach onClickType.
 */
using System;
using UnityEngine;


/// <summary>
/// 경매 - 세부설정 - 특수모션
/// AuctionFilterSpecialmotionPopUI.cs
/// </summary>
public class AuctionFilterSpecialmotionPopUI : UIBase
{
	public Action<PlayerFilter.CheckType> onClickType;

	[SerializeField]
	FilterSpecialmotionItemUI[] items;

	public override void Init()
	{
		base.Init();

		if(items != null && 0 < items.Length)
		{
			foreach(var data in items)
			{
				data.Init();
				data.onClickType = OnClickType;
			}
		}

		SetStaticUI();
	}

	/// <summary>
	/// Null terms do nothing, and the popup stays as it was.
	/// </summary>
	public void Apply(PlayerFilterTerms terms)
	{
		if(terms != null)
		{
			Apply(terms.specialMotionTerms);
		}
	}

	public void Apply(PlayerFilterTerms.SpecialMotionTerms terms)
	{
		SetActive(true);

		if(items != null && 0 < items.Length)
		{
			foreach(var data in items)
			{
				data.Apply(terms.lstTypes);
			}
		}
	}

	/// <summary>
	/// With no listener set, a click is dropped silently.
	/// </summary>
	public void OnClickType(PlayerFilter.CheckType type)
	{
		if(onClickType != null)
		{
			onClickType(type);
		}
	}

	void SetStaticUI()
	{
		UIUtil.SetLabel(this.transform, "LabelGx_Title", 933339);
		UIUtil.SetLabel(this.transform, "LabelGx_DetailDesc", 933347);
		UIUtil.SetLabel(this.transform, "LabelGx_SpecialmotionDesc", 933323);
	}
}
