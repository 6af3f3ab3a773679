using System;
using UnityEngine;

/// <summary>Sort, select-all and info-page toggles of the staff inventory. Each tap keeps the new
/// state before it is passed on (the scene reads the select-all and info-page states back from the
/// bar), and the bar shows the sort's name.</summary>
public class StaffInvenSortUI : UIBase
{
	public UILabel label_SortName = null;
	public GameObject goReverse = null;

	private Action<StaffSortType, bool> onSort;
	private Action<bool> onAllSelect;
	private Action<bool> onInfoGroup;

	public StaffSortType sortType { get; private set; }
	public bool isReverse { get; private set; }
	public bool isAllSelect { get; private set; }
	public bool isSecondInfo { get; private set; }

	public void Apply(StaffSortType sortType, bool isReverse, Action<StaffSortType, bool> onSort, bool isAllSelect, Action<bool> onAllSelect, bool isSecondInfo, Action<bool> onInfoGroup)
	{
		this.onSort = onSort;
		this.onAllSelect = onAllSelect;
		this.onInfoGroup = onInfoGroup;
		Refresh(sortType, isReverse, isAllSelect, isSecondInfo);
	}

	public void Refresh(StaffSortType sortType, bool isReverse, bool isAllSelect, bool isSecondInfo)
	{
		this.sortType = sortType;
		this.isReverse = isReverse;
		this.isAllSelect = isAllSelect;
		this.isSecondInfo = isSecondInfo;
		UIUtil.SetLabel(label_SortName, GetSortName(sortType));
		UIUtil.SetActive(goReverse, isReverse);
	}

	/// <summary>Picking the current sort again reverses it.</summary>
	public void OnClickSort(StaffSortType type)
	{
		bool reverse = type == sortType ? !isReverse : false;
		Refresh(type, reverse, isAllSelect, isSecondInfo);
		if (null != onSort) onSort(type, reverse);
	}

	public void OnClickAllSelect()
	{
		isAllSelect = !isAllSelect;
		if (null != onAllSelect) onAllSelect(isAllSelect);
	}

	public void OnClickInfoGroup()
	{
		isSecondInfo = !isSecondInfo;
		if (null != onInfoGroup) onInfoGroup(isSecondInfo);
	}

	/// <summary>The sort's name (StringTBL); the default order reads "Default".</summary>
	static string GetSortName(StaffSortType type)
	{
		switch (type)
		{
			case StaffSortType.Type:		return Manage.Utility.GetString(929627);
			case StaffSortType.Team:		return Manage.Utility.GetString(900903);
			case StaffSortType.Year:		return Manage.Utility.GetString(905006);
			case StaffSortType.Name:		return Manage.Utility.GetString(933043);
			case StaffSortType.Grade:		return Manage.Utility.GetString(929422);
			case StaffSortType.EXP:			return Manage.Utility.GetString(929604);
			case StaffSortType.IsEquip:		return Manage.Utility.GetString(929044);
			case StaffSortType.Stat:		return Manage.Utility.GetString(929603);
			case StaffSortType.Skill:		return Manage.Utility.GetString(929742);
			case StaffSortType.Lock:		return Manage.Utility.GetString(929707);
			case StaffSortType.Kind:		return Manage.Utility.GetString(934018);
			case StaffSortType.SkillPoint:	return Manage.Utility.GetString(929719);
		}
		return Manage.Utility.GetString(910069);
	}
}
