/*
 * One toggle in the position filter for a serialized PlayerPosition. The label text comes from
 * that position's row in PlayerDefinePositionIdTBL, and Apply marks the toggle Select when the
 * position is in the given list. A click plays a sound, runs the base click handling and reports
 * filterType through onClickType.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Manage;


/// <summary>
/// 필터 - 포지션
/// FilterPositionItemUI.cs
/// </summary>
public class FilterPositionItemUI : FrameFilterSortItem
{
	public Action<PlayerPosition> onClickType;

	[SerializeField]
	PlayerPosition						filterType;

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
	public void Apply(PlayerPosition type)
	{
		List<PlayerPosition> lstType = new List<PlayerPosition>();
		lstType.Add(type);
		Apply(lstType);
	}

	public void Apply(List<PlayerPosition> lstTypes)
	{
		UIUtil.SetLabel(label_Name, GetString());
		SetSelType(GetSelected(lstTypes));
	}

	SelectType GetSelected(List<PlayerPosition> lstTypes)
	{
		// A null or empty list gives Default.
		if(lstTypes != null && 0 < lstTypes.Count && lstTypes.Contains(filterType) == true)
			return SelectType.Select;

		return SelectType.Default;
	}

	string GetString()
	{
		// A missing table row leaves the label as "-".
		PlayerDefinePositionIdData positionData = PlayerDefinePositionIdTBL.GetData(filterType);
		if(positionData != null)
		{
			return Utility.GetString(positionData.commonStrID);
		}
		return "-";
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
