using System;
using UnityEngine;

/// <summary>Sort, select-all and info-page toggles of the staff inventory.</summary>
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
		UIUtil.SetLabel(label_SortName, sortType.ToString());
		UIUtil.SetActive(goReverse, isReverse);
	}

	/// <summary>Picking the current sort again reverses it.</summary>
	public void OnClickSort(StaffSortType type)
	{
		bool reverse = type == sortType ? !isReverse : false;
		if (null != onSort) onSort(type, reverse);
	}

	public void OnClickAllSelect() { if (null != onAllSelect) onAllSelect(!isAllSelect); }
	public void OnClickInfoGroup() { if (null != onInfoGroup) onInfoGroup(!isSecondInfo); }
}
