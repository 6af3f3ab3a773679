using System;
using System.Collections.Generic;

/// <summary>
/// The user's inventory items (ItemData), filled by E_LOAD_ITEMINFO and kept up to date by the
/// replies that add, use or equip items. A uniform is worn by a roster when the roster's bit is
/// set in the item's nEquipSlot.
/// </summary>
public class ItemManager : Singleton<ItemManager>
{
	private readonly List<ItemData> items = new List<ItemData>();

	public void Initialize() { items.Clear(); }

	public ItemData AddItem(int uniqueID, int itemID, int count, bool isEquip, int expireTime, int equipSlot)
	{
		ItemTBLData tbl = ItemTBL.GetData(itemID);
		ItemData item;
		// what the server adds to a stack the user holds comes on top of it (mail, rewards)
		if (GetItemByUniqueID(uniqueID, out item)) { items.Remove(item); count += item.nStackCount; }
		item = new ItemData(uniqueID, itemID, count,
			null != tbl ? tbl.itemEffectCategory : 0, null != tbl ? tbl.itemEffectValue : 0,
			null != tbl ? tbl.itemFilter : 0, isEquip, null != tbl ? tbl.itemProperty : 1, expireTime, equipSlot);
		items.Add(item);
		return item;
	}

	public ItemData GetItemByUniqueID(int uniqueID)
	{
		ItemData item;
		return GetItemByUniqueID(uniqueID, out item) ? item : null;
	}

	public bool GetItemByUniqueID(int uniqueID, out ItemData item)
	{
		item = items.Find(i => i.nUniqueID == uniqueID);
		return null != item;
	}

	public ItemData GetItemByItemID(int itemID) { return items.Find(i => i.nItemID == itemID && 0 < i.nStackCount); }

	/// <summary>Sets the stack count of an inventory item; 0 or less removes it.</summary>
	public void ChangeItemCount(int uniqueID, int count)
	{
		ItemData item;
		if (!GetItemByUniqueID(uniqueID, out item)) return;
		if (count <= 0) items.Remove(item); else item.nStackCount = count;
	}

	/// <summary>Takes count from the item with that inventory id, or else from the first stack of that item id.</summary>
	public bool UseItem(int id, int count)
	{
		ItemData item;
		if (!GetItemByUniqueID(id, out item)) item = GetItemByItemID(id);
		if (null == item) return false;
		ChangeItemCount(item.nUniqueID, item.nStackCount - count);
		return true;
	}

	public List<ItemData> GetItemList(Func<ItemData, int, bool> isEqual, int filter)
	{
		return items.FindAll(i => isEqual(i, filter));
	}

	public bool GatherItem(ITEM_FILTER filter, out List<ItemData> list)
	{
		list = items.FindAll(i => (ITEM_FILTER)i.nItemFilter == filter && 0 < i.nStackCount);
		return 0 < list.Count;
	}

	public bool GatherItemByEffCategory(int category, out List<ItemData> list)
	{
		list = items.FindAll(i => i.nItemEffCategory == category && 0 < i.nStackCount);
		return 0 < list.Count;
	}

	public bool GatherItemByEffCategory(ITEM_EFFECT_CATEGORY category, out List<ItemData> list) { return GatherItemByEffCategory((int)category, out list); }

	public int GetItemCountByEffCategory(int category)
	{
		int count = 0;
		foreach (ItemData i in items) if (i.nItemEffCategory == category) count += i.nStackCount;
		return count;
	}

	/// <summary>A perfect enchant item is for one enchant step: its effect value is the enchant it protects.</summary>
	public bool IsHavePerfectItem(int enchant, int materialEnchant)
	{
		return null != items.Find(i => i.nItemEffCategory == (int)ITEM_EFFECT_CATEGORY.PlayerPerfectEnchant && 0 < i.nStackCount
			&& i.nItemEffValue == enchant && enchant <= materialEnchant);
	}

	public string GetRemainString(int uniqueID, out bool isExpire)
	{
		ItemData item;
		isExpire = !GetItemByUniqueID(uniqueID, out item) || item.isExpire;
		return null != item ? item.GetExpireTime() : string.Empty;
	}

	public ItemData GetUniformItemByRosterNo(int rosterNo)
	{
		return items.Find(i => (ITEM_EFFECT_CATEGORY)i.nItemEffCategory == ITEM_EFFECT_CATEGORY.Uniform && i.xEquipSlot.IsActive(rosterNo));
	}

	public int GetUnifomItemIDByRosterNo(int rosterNo)
	{
		ItemData item = GetUniformItemByRosterNo(rosterNo);
		return null != item ? item.nItemID : 0;
	}

	public bool OnEquipUniform(int rosterNo, int uniqueID, int skinID)
	{
		ItemData item;
		if (!GetItemByUniqueID(uniqueID, out item)) return false;
		item.nEquipSlot = (int)Bit32Flag.Attach((uint)item.nEquipSlot, rosterNo);
		item.isEquip = true;
		return true;
	}

	/// <summary>Takes the uniform off the roster; uniqueID 0 means whichever uniform the roster wears.</summary>
	public bool UnEquipUniform(int rosterNo, int uniqueID)
	{
		ItemData item = 0 < uniqueID ? items.Find(i => i.nUniqueID == uniqueID) : GetUniformItemByRosterNo(rosterNo);
		if (null == item) return false;
		item.nEquipSlot = (int)Bit32Flag.Detach((uint)item.nEquipSlot, rosterNo);
		item.isEquip = 0 != item.nEquipSlot;
		return true;
	}
}
