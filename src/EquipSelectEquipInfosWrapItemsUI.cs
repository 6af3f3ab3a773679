/*
 * Builds one item view per root object from a shared prefab in Init, and Apply then fills the
 * first views from a list of equipment, hides the rest, and shows an empty marker when nothing is
 * displayed. Select and delete events from each item reach this wrapper's own callbacks, but an
 * item is wired only if that callback is non-null when Init runs. The SetSelected overloads pass
 * the same selection info to every built item. Init must run before Apply, because Apply and Reset
 * work on the list that Init creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipSelectEquipInfosWrapItemsUI : UIBase
{
	public Action<EquipBase> onSelectEquip = null;
	public Action<EquipBase> onDeleteEquip = null;

	[SerializeField] GameObject[] object_ItemRoots;
	[SerializeField] UIGrid uiGrid;
	[SerializeField] GameObject goEmpty;
	[SerializeField] UIBase itemPrefab;

	List<EquipSelectEquipInfoItemUI> itemEquipInfos = null;
	public int slotCount		{ get { return (null != object_ItemRoots) ? object_ItemRoots.Length : 0; } }

	public override void Init()
	{
		base.Init();

		if (null == itemEquipInfos)
			itemEquipInfos = new List<EquipSelectEquipInfoItemUI>();

		if (null != object_ItemRoots && 0 < object_ItemRoots.Length)
		{
			for (int i = 0; i < object_ItemRoots.Length; i++)
			{
				var itemUI = UIUtil.GetPrefab<EquipSelectEquipInfoItemUI>(object_ItemRoots[i], new UIResc(itemPrefab), true);

				if (null != itemUI)
				{
					// If onSelectEquip is null at this point the item is never wired, so assigning
					// it after Init has no effect; once wired, the callback is read at click time
					// and may later be replaced.
					if (null != onSelectEquip)
						itemUI.onSelectEquip = OnSelectEquip;

					if (null != onDeleteEquip)
						itemUI.onDeleteEquip = OnDeleteEquip;

					itemEquipInfos.Add(itemUI);
				}
			}
		}
	}

	public void Apply(List<EquipBase> lstData)
	{
		// Hiding every item first keeps a shorter list from leaving stale entries visible from the
		// previous call.
		Reset();
		// The empty marker is turned on first and hidden again below when items are shown.
		UIUtil.SetActive(goEmpty, true);
		// nill check of 'lstData'
		if (null == lstData)
			return;

		int _count = (null != lstData) ? lstData.Count : 0;

		// The count shown is capped by the number of root slots; with 5 entries and 3 roots,
		// entries 4 and 5 are not displayed.
		int loopCount = Mathf.Min(_count, slotCount);

		if (0 < loopCount)
		{
			UIUtil.SetActive(goEmpty, false);
			for (int i = 0; i < loopCount; i++)
			{
				itemEquipInfos[i].SetActive(true);
				itemEquipInfos[i].Apply(lstData[i]);
			}
			// The grid is laid out again only when at least one item was shown.
			uiGrid.Reposition();
		}
	}

	public void Reset()
	{
		if (null != itemEquipInfos && 0 < itemEquipInfos.Count)
		{
			foreach (var eq in itemEquipInfos)
			{
				eq.SetActive(false);
			}
		}
	}

	public void SetSelected(PlayerEquipManage.SetInfo setInfo)
	{
		if (null != itemEquipInfos && 0 < itemEquipInfos.Count)
		{
			foreach (var eq in itemEquipInfos)
			{
				eq.SetSelected(setInfo);
			}
		}
	}

	public void SetSelected(EquipUpgrade.SetInfo setInfo)
	{
		if (null != itemEquipInfos && 0 < itemEquipInfos.Count)
		{
			foreach (var eq in itemEquipInfos)
			{
				eq.SetSelected(setInfo);
			}
		}
	}

	public void SetSelected(EquipUpgrade.Expup.SetInfo setInfo)
	{
		if (null != itemEquipInfos && 0 < itemEquipInfos.Count)
		{
			foreach (var eq in itemEquipInfos)
			{
				eq.SetSelected(setInfo);
			}
		}
	}

	void OnSelectEquip(EquipBase eqBase)
	{
		if (null != onSelectEquip)
			onSelectEquip(eqBase);

	}

	void OnDeleteEquip(EquipBase eqBase)
	{
		if (null != onDeleteEquip)
			onDeleteEquip(eqBase);
	}
}
