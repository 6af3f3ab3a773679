/*
 * Shows a pop-up list of staff filter choices, marks the active one when opened, and reports the
 * chosen filter to its owner. Init finds every child filter item, wires their clicks back to this
 * box and starts it closed. Apply needs Init to have run first, because it reads the item list
 * that Init fills.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 선수/감독 필터 공용박스UI
/// </summary>
public class StaffInvenFilterBoxUI : UIBase
{
	public System.Action<Staff.FilterType> onFilterType = null;
	public System.Action onCloseEvent = null;

	List<StaffInvenFilterItemUI> lstFiletItems = null;

	public override void Init()
	{
		base.Init();
		FindFilterItem();
		CloseBoxUI();
	}

	public void Apply(Staff.FilterType filterType)
	{
		OpenBoxUI();

		// Each item compares the given filter with its own and highlights itself only on a match.
		if (0 < lstFiletItems.Count)
		{
			foreach (var item in lstFiletItems)
			{
				item.Apply(filterType);
			}
		}
	}

	void FindFilterItem()
	{
		if (null == lstFiletItems)
		{
			lstFiletItems = new List<StaffInvenFilterItemUI>();
		}

		// Child items are gathered once here, so items added under this object later are not
		// wired.
		GameObjectUtil.FindChildInComponents<StaffInvenFilterItemUI>(this.transform, lstFiletItems);

		if (0 < lstFiletItems.Count)
		{
			foreach (var item in lstFiletItems)
			{
				item.Init();
				item.onFilterType = OnClickFilter;
			}
		}
	}

	void OpenBoxUI()
	{
		this.SetActive(true);
	}

	public void CloseBoxUI()
	{
		if (null != onCloseEvent)
			onCloseEvent();
		this.SetActive(false);
	}

	void OnClickFilter(Staff.FilterType filterType)
	{
		// The listener gets the filter before the box closes, so it runs ahead of onCloseEvent.
		if (null != onFilterType)
			onFilterType(filterType);

		CloseBoxUI();
	}
}
