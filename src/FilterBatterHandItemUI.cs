/*
 * One toggle in the batting-hand filter. It labels itself from its serialized PlayerHand and shows
 * Select or Default depending on whether that hand is in the list given to Apply. A click plays a
 * sound, runs the base click handling and then reports filterType through onClickType.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Manage;


/// <summary>
/// 필터 - 타석
/// FilterBatterHandItemUI.cs
/// </summary>
public class FilterBatterHandItemUI : FrameFilterSortItem
{
	public Action<PlayerHand> onClickType;

	[SerializeField]
	PlayerHand						filterType;

	public override void Init()
	{
		base.Init();
		SetColors();
	}
	
	/// <summary>
	/// Press and release add nothing to the base behavior.
	/// </summary>
	public override void OnPressItem()
	{
		base.OnPressItem();
	}

	public override void OnReleaseItem()
	{
		base.OnReleaseItem();
	}

	public override void OnClickItem()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		base.OnClickItem();

		if(onClickType != null)
		{
			onClickType(filterType);
		}
	}

	/// <summary>
	/// Wraps one value in a list so both overloads share the same selection test.
	/// </summary>
	public void Apply(PlayerHand type)
	{
		List<PlayerHand> lstType = new List<PlayerHand>();
		lstType.Add(type);
		Apply(lstType);
	}

	public void Apply(List<PlayerHand> lstTypes)
	{
		UIUtil.SetLabel(label_Name, GetString());
		SetSelType(GetSelected(lstTypes));
	}

	SelectType GetSelected(List<PlayerHand> lstTypes)
	{
		// A null or empty list gives Default.
		if(lstTypes != null && 0 < lstTypes.Count && lstTypes.Contains(filterType) == true)
			return SelectType.Select;

		return SelectType.Default;
	}

	string GetString()
	{
		// Each pair of hands shares one label; for example, RTLH and LTLH show the same text. Any
		// other value shows "-".
		switch(filterType)
		{
		case PlayerHand.RTRH:
		case PlayerHand.LTRH:
			return Utility.GetString(933313);
		case PlayerHand.RTLH:
		case PlayerHand.LTLH:
			return Utility.GetString(933312);
		case PlayerHand.RTBH:
		case PlayerHand.LTBH:
			return Utility.GetString(933314);
		}

		return "-";
	}

	#region color
	/// <summary>
	/// Colors come from fixed ContentsColorTBL ids, and the select label reuses the pressed label
	/// color.
	/// </summary>
	protected override void SetColors()
	{
		color_DefaultBG = ContentsColorTBL.GetColor(5);
		color_PressBG = ContentsColorTBL.GetColor(20);
		color_DefaultLabel = ContentsColorTBL.GetColor(10);
		color_PressLabel = ContentsColorTBL.GetColor(7);
		color_SelectLabel = ContentsColorTBL.GetColor(7);
	}
	#endregion
	
}
