/*
 * One toggle in the foreigner filter, keyed by a serialized PlayerFilter.CheckType. Apply sets the
 * label text and marks the toggle Select when its type is in the given list, otherwise Default. A
 * click plays a sound, runs the base click handling and reports filterType through onClickType.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Manage;


/// <summary>
/// 필터 - 외국인
/// FilterForeignerItemUI.cs
/// </summary>
public class FilterForeignerItemUI : FrameFilterSortItem
{
	public Action<PlayerFilter.CheckType> onClickType;

	[SerializeField]
	PlayerFilter.CheckType			filterType;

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
	public void Apply(PlayerFilter.CheckType type)
	{
		List<PlayerFilter.CheckType> lstType = new List<PlayerFilter.CheckType>();
		lstType.Add(type);
		Apply(lstType);
	}

	public void Apply(List<PlayerFilter.CheckType> lstTypes)
	{
		UIUtil.SetLabel(label_Name, GetString());
		SetSelType(GetSelected(lstTypes));
	}

	SelectType GetSelected(List<PlayerFilter.CheckType> lstTypes)
	{
		// A null or empty list gives Default.
		if(lstTypes != null && 0 < lstTypes.Count && lstTypes.Contains(filterType) == true)
			return SelectType.Select;

		return SelectType.Default;
	}

	string GetString()
	{
		// Only case1 and case2 have labels, and any other value shows "-".
		switch(filterType)
		{
		case PlayerFilter.CheckType.case1:
			return Utility.GetString(933324);
		case PlayerFilter.CheckType.case2:
			return Utility.GetString(933325);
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
