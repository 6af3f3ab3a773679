/*
 * One toggle for a serialized PlayerAddStat, used in both groups of the status popup. Apply writes
 * the stat name and marks the toggle Select when the stat is in the given list. A click plays a
 * sound, runs the base click handling and reports filterType through onClickType.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Manage;


/// <summary>
/// 필터 - 추가능력치
/// FilterStatusItemUI.cs
/// </summary>
public class FilterStatusItemUI : FrameFilterSortItem
{
	public Action<PlayerAddStat> onClickType;

	[SerializeField]
	PlayerAddStat						filterType;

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
	public void Apply(PlayerAddStat type)
	{
		List<PlayerAddStat> lstType = new List<PlayerAddStat>();
		lstType.Add(type);
		Apply(lstType);
	}

	public void Apply(List<PlayerAddStat> lstTypes)
	{
		UIUtil.SetLabel(label_Name, GetString());
		SetSelType(GetSelected(lstTypes));
	}

	SelectType GetSelected(List<PlayerAddStat> lstTypes)
	{
		// A null or empty list gives Default.
		if(lstTypes != null && 0 < lstTypes.Count && lstTypes.Contains(filterType) == true)
			return SelectType.Select;

		return SelectType.Default;
	}

	/// <summary>
	/// The name comes from Utility.GetAddStatName, and this class has no "-" fallback of its own.
	/// </summary>
	string GetString()
	{
		return Utility.GetAddStatName(filterType);
	}

	#region color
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
