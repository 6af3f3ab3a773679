/// <summary>An item id and an amount (a reward, a cost, a material), optionally one inventory item.</summary>
public class ItemUnit
{
	public int uniqueID;
	public int itemID;
	public long itemCount;

	public ItemUnit() { }
	public ItemUnit(int itemID, long itemCount = 0) { this.itemID = itemID; this.itemCount = itemCount; }
	public ItemUnit(ItemTBLData data, long itemCount) : this(null != data ? data.uID : 0, itemCount) { }
	public ItemUnit(ItemData data, long itemCount) : this(null != data ? data.nItemID : 0, itemCount) { uniqueID = null != data ? data.nUniqueID : 0; }
	public ItemUnit(EquipBase equip) : this(null != equip ? equip.itemID : 0, 1) { uniqueID = null != equip ? equip.uniqueID : 0; }

	/// <summary>An item id alone stands for one unit of no amount (as passed to GetItemName).</summary>
	public static implicit operator ItemUnit(int itemID) { return new ItemUnit(itemID); }

	public ItemTBLData itemData { get { return ItemTBL.GetData(itemID); } }
	public bool isValid { get { return 0 < itemID; } }
	public void AddCount(long count) { itemCount += count; }
	public bool IsEqual(ItemUnit other) { return null != other && other.itemID == itemID && other.itemCount == itemCount; }
}
