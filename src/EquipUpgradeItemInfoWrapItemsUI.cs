/*
 * Uses the same slot scheme as the tuning wrapper, but for upgrade list items: Init builds one
 * item per root, Apply shows up to slotCount entries with each click routed to onClickItem, and
 * Reset hides them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipUpgradeItemInfoWrapItemsUI : UIBase
{
	public Action<EquipBase> onClickItem = null;

	[SerializeField] GameObject[] object_ItemRoots;
	[SerializeField] UIGrid uiGrid;
	[SerializeField] UIBase itemPrefab;

	List<EquipUpgradeItemListUI> itemEquipInfos = null;
	public int slotCount { get { return (null != object_ItemRoots) ? object_ItemRoots.Length : 0; } }

	public override void Init()
	{
		base.Init();

		if (null == itemEquipInfos)
			itemEquipInfos = new List<EquipUpgradeItemListUI>();

		if (null != object_ItemRoots && 0 < object_ItemRoots.Length)
		{
			for (int i = 0; i < object_ItemRoots.Length; i++)
			{
				var itemUI = UIUtil.GetPrefab<EquipUpgradeItemListUI>(object_ItemRoots[i], new UIResc(itemPrefab), true);

				if (null != itemUI)
				{

					itemEquipInfos.Add(itemUI);
				}
			}
		}
	}

	public void Apply(List<EquipBase> lstData)
	{
		// Hiding everything first keeps entries past the end of a shorter new list hidden.
		Reset();

		// A null list counts as empty, leaving all items hidden.
		int _count = (null != lstData) ? lstData.Count : 0;

		// For example, 2 entries with 5 slots show the first 2 items only.
		int loopCount = Mathf.Min(_count, slotCount);

		if (0 < loopCount)
		{
			for (int i = 0; i < loopCount; i++)
			{
				itemEquipInfos[i].SetActive(true);
				itemEquipInfos[i].Apply(lstData[i]);
				itemEquipInfos[i].onClickItem = OnClickItem;
			}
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


	public void OnClickItem(EquipBase data)
	{
		// onClickItem is read at click time, so it can be assigned after Apply.
		if (null != onClickItem)
			onClickItem(data);
	}
}
