/*
 * Tracks pack items and how many of each the player has chosen to spend, and totals the experience
 * they give. Each HelpItem joins a table row, the owned inventory item (or a zero-count
 * placeholder when none is held) and pack exp data. Its usedCount is moved between 0 and the held
 * count by OnPlus and OnMinus. The helper finds items by itemID, sums addExps across items, and
 * turns spent items into ItemData for the caller.
 */
using System.Collections.Generic;
using Staff.Expup;
using UnityEngine;

public class StaffExpupHelper
{
	public List<HelpItem>	items { get; private set; }
	public int				count { get { return null != items ? items.Count : 0; } }
	/// <summary>
	/// Recomputed on every read by walking all items.
	/// </summary>
	public int				addExps { get { return GetAddExpPoint(); } }
	public bool				isValid { get { return null != items && 0 < items.Count ? true : false; } }

	public StaffExpupHelper()
	{
		items				= new List<HelpItem>();
	}
	

	public	void			Apply			(List<ItemTBLData> itemTBLlist)
	{
		// Replaces the whole list with one HelpItem per table row, built from the row's uID. A
		// null argument throws in the foreach.
		Clear();
		
		foreach (var item in itemTBLlist)
		{
			items.Add(new HelpItem(item.uID));
		}
	}

	public	void			Clear			()
	{
		if (null == items)
			items										= new List<HelpItem>();

		items.Clear();
	}

	public	HelpItem		At				(int index)
	{
		// Out-of-range indices return null instead of throwing.
		if (index < 0 || items.Count <= index)
			return null;

		return items[index];
	}

	public	HelpItem		Find			(int itemID)
	{
		if (null != items && 0 < items.Count)
		{
			foreach (var item in items)
			{
				// Returns the first item with that itemID.
				if (item.itemID == itemID)
					return item;
			}
		}
		return null;
	}
	
	public	void			Add				(HelpItem hpItem)
	{
		if (null != items)
		{
			// Keeps itemIDs unique: an existing entry is replaced at the same index, so list order
			// is kept. For example, adding a second item with id 10 overwrites the first.
			var findItem							= Find(hpItem.itemID);
			if (null != findItem)
				items[items.IndexOf(findItem)]			= hpItem;
			else
				items.Add(hpItem);
		}
	}

	public	void			Remove			(HelpItem hpItem)
	{
		foreach (var item in items)
		{
			// Matches on both uniqueID and itemID. The break is needed because removing from the
			// list inside its own foreach would throw on the next step.
			if (item.IsEqurls(hpItem))
			{
				items.Remove(item);
				break;
			}
		}
	}

	public	bool			IsEqurls		(HelpItem hpItem)
	{
		bool bEqurls										= false;
		foreach (var item in items)
		{
			if (item.IsEqurls(hpItem))
			{
				bEqurls										= true;
				break;
			}
		}

		return bEqurls;
	}

	/// <summary>
	/// Returns null when the id is missing. Otherwise it returns the item whether or not its count
	/// changed.
	/// </summary>
	public	HelpItem		OnPlus			(int itemID)
	{
		HelpItem hpItem										= Find(itemID);
		if (null != hpItem)
			hpItem.OnPlus();

		return hpItem;
	}
	public	HelpItem		OnMinus			(int itemID)
	{
		HelpItem hpItem										= Find(itemID);
		if (null != hpItem)
			hpItem.OnMinus();

		return hpItem;
	}

	private	int				GetAddExpPoint	()
	{
		int addExp											= 0;

		foreach (var item in items)
			addExp											+= item.totalUsedExp;

		return addExp;
	}

	public	void			OnPlusBreak		(bool bActive)
	{
		if (null != items && 0 < items.Count)
		{
			foreach (var item in items)
			{
				item.OnPlusBreak(bActive);
			}
		}
	}

	public	List<ItemData>	UsedItems		()
	{
		// The capacity of 3 is only a starting size; the list grows as needed.
		var usedItems										= new List<ItemData>(3);

		foreach (HelpItem item in items)
		{
			// Skips unused items and placeholders whose uniqueID is 0.
			if (0 < item.usedCount && 0 < item.uniqueID)
				usedItems.Add(new ItemData(item.uniqueID, item.itemID, item.usedCount, 0, 0, 0, false, 0, 0, 0));
		}

		return usedItems;
	}





	public	class			HelpItem
	{
		public	ItemData			itemData { get; private set; }
		public	int					itemID { get { return null != itemData ? itemData.nItemID : 0; } }
		public	int					uniqueID { get { return null != itemData ? itemData.nUniqueID : 0; } }
		public	int					holdCount { get { return null != itemData ? itemData.nStackCount : 0; } }
		public	bool				isValid { get { return null != itemData ? true : false; } }
		
		public	ItemTBLData			itemTBLData { get; private set; }
		public	int					itemNameID { get { return null != itemTBLData ? itemTBLData.itemName : 0; } }
		public	int					itemExp { get { return null != itemTBLData ? itemTBLData.itemEffectValue : 0; } }
		public	bool				isValidTBLData { get { return null != itemTBLData ? true : false; } }

		public	PackExpData			expData { get; private set; }
		/// <summary>
		/// Zero until expData is set, which happens whenever table data is found.
		/// </summary>
		public	int					totalUsedExp { get { return null != expData ? expData.exp * usedCount : 0; } }

		public	int					usedCount { get; private set; }

		/// <summary>
		/// Can reach 0 but not go below it through OnPlus, which only increments while it is
		/// positive.
		/// </summary>
		public	int					remainCount { get { return holdCount - usedCount; } }
		public	bool				isPlusBreak { get; private set; }

		/// <summary>
		/// OnPlus checks only remainCount and not isPlusBreak, so callers must test this before
		/// calling it.
		/// </summary>
		public	bool				isPlusEnable { get { return 0 < remainCount && isPlusBreak == false ? true : false; } }
		public	bool				isMinusEnable { get { return 0 < usedCount ? true : false; } }

		public	HelpItem(int _itemID)
		{
			ItemTBLData itemTBL	= ItemTBL.GetData(_itemID);
			SetData(itemTBL);
		}

		public	HelpItem(ItemTBLData _itemTBLData)
		{
			SetData(_itemTBLData);
		}
	
		public	HelpItem(ItemData _itData)
		{
			SetData(_itData);
		}

		private	void			SetData			(ItemTBLData _itemTBLData)
		{
			itemTBLData			= _itemTBLData;
			if (null != _itemTBLData)
			{
				expData				= PackExpTBL.GetData(_itemTBLData.itemFilter, _itemTBLData.expGrade);
				// When nothing is owned, a placeholder is built with uniqueID 0 and a stack of 0.
				// Its remainCount is then 0, so OnPlus never increments it.
				itemData			= Singleton<ItemManager>.Inst.GetItemByItemID(_itemTBLData.uID);
				if (null == itemData)
					itemData		= new ItemData(0, _itemTBLData.uID, 0, (int)_itemTBLData.effectCategory, _itemTBLData.itemEffectValue, _itemTBLData.itemFilter, false, 0, 0, 0);
			}
			usedCount			= 0;
			isPlusBreak			= false;
		}

		private	void			SetData			(ItemData _itData)
		{
			// This overload leaves usedCount and isPlusBreak at their defaults, and it reads
			// itemTBLData without a null check.
			itemData		= _itData;
			itemTBLData		= null != itemData ? Manage.Utility.GetItemData(itemData.nItemID) : null;
			expData			= PackExpTBL.GetData(itemTBLData.itemFilter, itemTBLData.expGrade);
		}

		public	void			Reset			()
		{
			usedCount			= 0;
			isPlusBreak			= false;
		}

		public	bool			OnPlus			()
		{
			if (0 < remainCount)
			{
				++usedCount;
				return true;
			}

			return false;
		}

		public	bool			OnMinus			()
		{
			if (0 < usedCount)
			{
				--usedCount;
				return true;
			}

			return false;
		}

		public	void			OnPlusBreak		(bool bActive)
		{
			isPlusBreak = bActive;
		}

		public	bool			IsEqurls		(HelpItem hpItem)
		{
			// Both ids must match, so two entries of the same item type that are separate
			// inventory items count as different.
			if (uniqueID == hpItem.uniqueID && itemID == hpItem.itemID)
				return true;
			return false;
		}

		public	static	int		CompareByExp	(HelpItem left, HelpItem right)
		{
			// Reads expData without a null check, so both items need exp data.
			if (left.expData.exp > right.expData.exp)
				return 1;
			else if (left.expData.exp < right.expData.exp)
				return -1;
			return 0;
		}

		public	static	int		CompareByItemID	(HelpItem left, HelpItem right)
		{
			if (left.itemID > right.itemID)
				return 1;
			else if (left.itemID < right.itemID)
				return -1;
			return 0;
		}

		public	static	int		CompareByExpHigh(HelpItem left, HelpItem right)
		{
			// Equal exp is broken by itemID, giving a total order.
			int iReturn					= CompareByExp(left, right);
			if (0 == iReturn)
				iReturn						= CompareByItemID(left, right);

			return iReturn;
		}

		public	static	int		Sorting	(SortTypeByCardPack type, HelpItem lsb, HelpItem rsb)
		{
			switch (type)
			{
			// Swapping the arguments sorts in descending order. With lsb at exp 100 and rsb at exp
			// 50, the result is -1, so 100 comes first. Ties then fall to itemID, also descending.
			case SortTypeByCardPack.HighExp:	return CompareByExpHigh(rsb, lsb);
			case SortTypeByCardPack.LowExp:		return CompareByExpHigh(lsb, rsb);
			}

			// Any other sort type compares every pair as equal.
			return 0;
		}
	}
}
