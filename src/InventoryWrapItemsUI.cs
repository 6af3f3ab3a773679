/*
 * A single row of item slots inside the inventory list. Init creates an item prefab under each
 * configured root. Apply hides every slot and then fills slots in order from the given group.
 * Clicks and selection checks pass between each slot and the row's owner.
 */
using Unit;
using UnityEngine;
using System.Collections.Generic;

public class InventoryWrapItemsUI : UIBase
{
	public System.Action<ItemData> onClickItem;
	
	[SerializeField]
	private GameObject[]	obj_Roots;
	[SerializeField]
	private UIGrid			uiGrid;
	[SerializeField]
	private UIBase			itemPrefab;

	public int					slotCount		{ get { return (null != obj_Roots) ? obj_Roots.Length : 0; } }
	private List<InventoryGroupItemsUI>	  invenItems { get; set; }

	public override void Init()
	{
		base.Init();
		if (null == invenItems)
		{
			invenItems = new List<InventoryGroupItemsUI>();
		}

		if (null != obj_Roots && 0 < obj_Roots.Length)
		{
			for (int i = 0; i < obj_Roots.Length; i++)
			{
				// A slot whose prefab can't be created is skipped, so invenItems can hold fewer
				// entries than obj_Roots.
				InventoryGroupItemsUI obj = UIUtil.GetPrefab<InventoryGroupItemsUI>(obj_Roots[i], new UIResc(itemPrefab),true);
				if (null != obj)
				{
					invenItems.Add(obj);
				}
				
			}
		}	
	}

	public void Apply(List<ItemData> lstData)
	{
		// Every slot is hidden first, so slots beyond the new data stay hidden. Example: two items
		// on five roots show only the first two slots.
		Reset();

		// A null list hides the whole row, which is how the list turns off rows it doesn't need.
		SetActive((null == lstData) ? false : true);
		int lstCnt = (null != lstData) ? lstData.Count : 0;
		int applyCnt = Mathf.Min(lstCnt, this.slotCount);
		if (applyCnt > 0)
		{
			for (int i = 0; i < applyCnt; i++)
			{
				invenItems[i].SetActive(true);
				invenItems[i].Apply(lstData[i]);
				invenItems[i].onClickItem = OnClickItem;
			}
		}
	}

	public void Reset()
	{
		if (null != invenItems && 0 < invenItems.Count)
		{
			foreach (InventoryGroupItemsUI item in invenItems)
			{
				item.SetActive(false);
			}
		}
	}

	public void OnClickItem(ItemData data)
	{
		if (null != onClickItem)
		{
			onClickItem(data);
		}
	}

	public void CheckSelect(ItemData data)
	{
		if (null != invenItems && 0 < invenItems.Count)
		{
			foreach (InventoryGroupItemsUI item in invenItems)
			{
				if (null != item)
				{
					item.CheckSelect(data);
				}
			}
		}
	}
}
