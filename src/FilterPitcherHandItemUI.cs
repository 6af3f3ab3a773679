/*
 * One toggle in the pitching-form filter for a serialized PlayerPitcherHand. Apply writes the
 * label and shows Select when that value is in the given list, otherwise Default. A click plays a
 * sound, runs the base click handling and then hands filterType to onClickType so the owner can
 * update its terms.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Manage;


/// <summary>
/// 필터 - 투구폼
/// FilterPitcherHandItemUI.cs
/// </summary>
public class FilterPitcherHandItemUI : FrameFilterSortItem
{
	public Action<PlayerPitcherHand> onClickType;

	[SerializeField]
	PlayerPitcherHand						filterType;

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
	public void Apply(PlayerPitcherHand type)
	{
		List<PlayerPitcherHand> lstType = new List<PlayerPitcherHand>();
		lstType.Add(type);
		Apply(lstType);
	}

	public void Apply(List<PlayerPitcherHand> lstTypes)
	{
		UIUtil.SetLabel(label_Name, GetString());
		SetSelType(GetSelected(lstTypes));
	}

	SelectType GetSelected(List<PlayerPitcherHand> lstTypes)
	{
		// A null or empty list gives Default, so nothing is marked.
		if(lstTypes != null && 0 < lstTypes.Count && lstTypes.Contains(filterType) == true)
			return SelectType.Select;

		return SelectType.Default;
	}

	string GetString()
	{
		// Each of the six PlayerPitcherHand values has its own string id, and anything else shows
		// "-".
		switch(filterType)
		{
		case PlayerPitcherHand.R_Over:
			return Utility.GetString(933318);
		case PlayerPitcherHand.R_Side:
			return Utility.GetString(933319);
		case PlayerPitcherHand.R_Under:
			return Utility.GetString(933320);
		case PlayerPitcherHand.L_Over:
			return Utility.GetString(933315);
		case PlayerPitcherHand.L_Side:
			return Utility.GetString(933316);
		case PlayerPitcherHand.L_Under:
			return Utility.GetString(933317);
		}

		return "-";
	}

	#region color
	/// <summary>
	/// Fixed ContentsColorTBL ids set the colors, and the select label reuses the pressed label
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
