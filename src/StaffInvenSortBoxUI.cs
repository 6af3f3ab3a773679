/*
 * Shows a pop-up list of staff sort orders, highlights the current one when opened and reports the
 * picked order. Init collects and wires every child sort item, then starts the box closed. Apply
 * depends on that list, so it must run after Init.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 선수/감독 정렬 공용박스UI
/// </summary>
public class StaffInvenSortBoxUI : UIBase
{
	public System.Action<Staff.SortType> onSortType = null;
	public System.Action onCloseEvent = null;

	List<StaffInvenSortItemUI> lstItems = null;

	public override void Init()
	{
		base.Init();
		FindFilterItem();
		CloseBoxUI();
	}

	public void Apply(Staff.SortType type)
	{
		OpenBoxUI();

		if (0 < lstItems.Count)
		{
			foreach (var item in lstItems)
			{
				item.Apply(type);
			}
		}
	}

	void FindFilterItem()
	{
		if (null == lstItems)
		{
			lstItems = new List<StaffInvenSortItemUI>();
		}

		GameObjectUtil.FindChildInComponents<StaffInvenSortItemUI>(this.transform, lstItems);

		if (0 < lstItems.Count)
		{
			foreach (var item in lstItems)
			{
				item.Init();
				// Every item calls back into this box, which forwards the order and then closes
				// itself.
				item.onSortType = OnClickSort;
			}
		}
	}

	void OpenBoxUI()
	{
		this.SetActive(true);
	}

	public void CloseBoxUI()
	{
		// Fires on every close, even the initial one from Init and closes without a pick.
		if (null != onCloseEvent)
			onCloseEvent();
		this.SetActive(false);
	}

	void OnClickSort(Staff.SortType filterType)
	{
		if (null != onSortType)
			onSortType(filterType);

		CloseBoxUI();
	}
}
