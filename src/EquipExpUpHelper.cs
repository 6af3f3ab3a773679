/*
 * Tracks a selection of material items and how many of each is set aside, then totals the
 * experience those choices give. Apply or Add fill the list with HelpItem entries, and OnPlus and
 * OnMinus find an entry by item id and step its usedCount within the held stack. addExps sums the
 * experience from those counts, and UsedItems turns them into ItemData entries. Reset zeroes every
 * count but keeps the entries, while Clear empties the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EquipExpUpHelper
{
	public EquipExpUpHelper()
	{
		items = new List<HelpItem>();
	}

	public List<HelpItem> items { get; private set; }

	public int count { get { return (null != items)? items.Count : 0; } }

	public int addExps { get { return GetAddExpPoint(); } }

	public bool isValid { get { return (null != items && 0 < items.Count)? true : false; } }

	/// <summary>
	/// Replaces the whole selection with one fresh entry per table row, each starting at zero used.
	/// The id constructor looks the row up again by uID.
	/// </summary>
	public void Apply(List<ItemTBLData> itemTBLlist)
	{
		Clear();
		foreach(var itTbl in itemTBLlist)
		{
			items.Add(new HelpItem(itTbl.uID));
		}

	}

	public void Clear()
	{
		if ( null == items ) { items = new List<HelpItem>(); }
		items.Clear();
	}

	public void Reset()
	{
		if (null != items && 0 < items.Count)
		{
			foreach(var it in items) { it.Reset(); }
		}
	}

	/// <summary>
	/// Matches on both unique id and item id, unlike Find and Add, which compare item id only.
	/// </summary>
	public bool IsEqurls(HelpItem hpItem)
	{
		bool bResult = false;
		foreach(var it in items)
		{
			if (it.IsEqurls(hpItem)) { bResult = true; break; }
		}
		return bResult;
	}

	public HelpItem At(int index)
	{
		if ( index < 0 || items.Count <= index) { return null; }
		return items[index];
	}

	public HelpItem Find(int itemID)
	{
		if ( null != items && 0 < items.Count )
		{
			foreach(var hp in items)
			{
				if ( hp.itemID == itemID ) { return hp; }
			}
		}
		return null;
	}

	/// <summary>
	/// When an entry with the same item id exists, that entry is replaced by the new item.
	/// </summary>
	public void Add(HelpItem hpItem)
	{
		// Find matches by item id alone, so a new item with the same item id but a different
		// unique id still replaces the existing entry.
		if ( null != items )
		{
			HelpItem inItem = Find(hpItem.itemID);
			if ( null != inItem)
			{
				items[items.IndexOf(inItem)] = hpItem;
			}
			else
			{
				items.Add(hpItem);
			}
		}
	}

	public void Remove(HelpItem hpItem)
	{
		foreach(var it in items)
		{
			if ( it.IsEqurls(hpItem) )
			{
				// The entry's counts are zeroed before removal, and the method returns right after
				// Remove so the loop never advances over the changed list.
				it.Reset();
				items.Remove(it);
				return;
			}
		}
	}

	/// <summary>
	/// Returns the entry even when its count did not change; null means no entry has that item id.
	/// HelpItem.OnPlus checks only remainCount, so the isPlusBreak flag takes effect only for
	/// callers that consult isPlusEnable.
	/// </summary>
	public HelpItem OnPlus(int itemID)
	{
		HelpItem hpItem = Find(itemID);
		if ( null != hpItem )
		{
			hpItem.OnPlus();
		}
		return hpItem;
	}

	public HelpItem OnMinus(int itemID)
	{
		HelpItem hpItem = Find(itemID);
		if ( null != hpItem )
		{
			hpItem.OnMinus();
		}
		return hpItem;
	}

	/// <summary>
	/// Random equipment and staff packs take their per-use value from the pack experience table;
	/// other items take it from the row's effect value, and either is multiplied by usedCount.
	/// Example: a pack worth 50 used twice plus an item worth 30 used three times gives 100 + 90 =
	/// 190.
	/// </summary>
	private int GetAddExpPoint()
	{
		int iResult = 0;
		if ( null != items && 0 < items.Count)
		{
			foreach(var hp in items)
			{
				if ( ITEM_FILTER.EquipRandomPack == hp.itemTBLData.filter ||
					 ITEM_FILTER.StaffRandomPack == hp.itemTBLData.filter   )
				{
					iResult += hp.totalUsedExp;
				}
				else
				{
					iResult += ((hp.itemExp * hp.usedCount));
				}
			}
		}
		return iResult;
	}

	public void OnPlusBreak(bool bActive)
	{
		if ( null != items && 0 < items.Count )
		{
			foreach(var hp in items)
			{
				hp.OnPlusBreak(bActive);
			}
		}
	}

	public List<ItemData> UsedItems()
	{
		// Only entries with a positive used count and a positive unique id are returned, so items
		// whose data carries no unique id are left out.
		List<ItemData> pList = new List<ItemData>(3);

		foreach(var hp in items)
		{
			if ( 0 < hp.usedCount && 0 < hp.uniqueID )
			{
				pList.Add(new ItemData(hp.uniqueID, hp.itemID, hp.usedCount, 0, 0, 0, false, 0, 0, 0));
			}
		}
		return pList;
	}

	//-------------------------------------------------------------------------
	public class HelpItem
	{
		/// <summary>
		/// One selectable material: itemData gives the held stack, itemTBLData the table row,
		/// expData the pack experience row and usedCount how many of the stack are chosen.
		/// </summary>
		public HelpItem(int _itemID)
		{
			ItemTBLData tbl = ItemTBL.GetData(_itemID);
			SetData(tbl);
		}

		public HelpItem(ItemTBLData _itemTBLData)
		{
			SetData(_itemTBLData);
		}

		public HelpItem(ItemData _itData)
		{
			SetData(_itData);
		}

		public ItemData itemData 	{ get; private set; }
		public int itemID 			{ get { return (null != itemData)? itemData.nItemID  : 0; } }
		public int uniqueID 		{ get { return (null != itemData)? itemData.nUniqueID  : 0; } }
		public int holdCount		{ get { return (null != itemData)? itemData.nStackCount : 0; } }
		public bool isValid			{ get { return (null != itemData)? true : false; } }

		public ItemTBLData itemTBLData { get; private set; }
		public int itemNameID		  { get { return (null != itemTBLData)? itemTBLData.itemName : 0; } }
		public int itemExp		 	  { get { return (null != itemTBLData)? itemTBLData.itemEffectValue : 0; } }
		public bool isValidTBLData  { get { return (null != itemTBLData)? true : false; } }

		public PackExpData expData { get; private set; }
		public int totalUsedExp { get { return (null != expData)? expData.exp * usedCount : 0; } }

		public int usedCount	{ get; private set; }
		/// <summary>
		/// Example: holding 5 with 2 chosen leaves 3, and OnPlus refuses once this reaches zero.
		/// </summary>
		public int remainCount 	{ get { return holdCount - usedCount;} }
		public bool isPlusBreak { get; private set; }

		public bool isPlusEnable 	{ get { return (0 < remainCount && false == isPlusBreak)? true : false; } }
		public bool isMinusEnable	{ get { return (0 < usedCount)? true : false; } }

		private void SetData(ItemTBLData _itemTBLData)
		{
			itemTBLData = _itemTBLData;
			if ( null != _itemTBLData )
			{
				expData = PackExpTBL.GetData( _itemTBLData.itemFilter, _itemTBLData.expGrade );
				// When the item manager has no entry for the row's uID, a fallback ItemData is
				// built from the row's id, effect category, effect value and filter, so itemID
				// still resolves.
				itemData = Singleton<ItemManager>.Inst.GetItemByItemID(_itemTBLData.uID );
				if ( null == itemData )
				{
					itemData = new ItemData(0, _itemTBLData.uID, 0, (int)_itemTBLData.effectCategory,
					                        _itemTBLData.itemEffectValue, _itemTBLData.itemFilter, false, 0, 0, 0 );
				}
			}
			// Counters restart on every SetData from a table row. The ItemData overload leaves
			// them alone, which for a new object means zero and false.
			usedCount = 0;
			isPlusBreak = false;
		}

		private void SetData(ItemData _itData)
		{
			itemData = _itData;
			itemTBLData = (null != itemData)? Manage.Utility.GetItemData ( itemData.nItemID ) : null;
			// Throws when the table row is null.
			expData = PackExpTBL.GetData( itemTBLData.itemFilter, itemTBLData.expGrade );
		}

		public void Reset()
		{
			usedCount = 0;
			isPlusBreak = false;
		}

		public bool IsEqurls(HelpItem hpItem)
		{
			if ( uniqueID == hpItem.uniqueID && itemID == hpItem.itemID) { return true; }
			return false;
		}

		public bool OnPlus()
		{
			if ( 0 < remainCount )
			{
				++usedCount;
				return true;
			}
			return false;
		}

		public bool OnMinus()
		{
			if ( 0 < usedCount )
			{
				--usedCount;
				return true;
			}
			return false;
		}

		public void OnPlusBreak(bool bActive)
		{
			isPlusBreak = bActive;
		}
	}
}
