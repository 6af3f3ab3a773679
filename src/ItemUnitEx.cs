/// <summary>An ItemUnit with its item table row looked up.</summary>
public class ItemUnitEx
{
	public ItemUnit itemUnit { get; private set; }
	public ItemTBLData itemData { get; private set; }

	public ItemUnitEx(int itemID, long itemCount = 1)
	{
		itemUnit = new ItemUnit(itemID, itemCount);
		// The table row is looked up once, here. A null row for an unknown ID is what makes
		// isValid false.
		itemData = ItemTBL.GetData(itemID);
	}

	public int itemID { get { return itemUnit.itemID; } }
	public long itemCount { get { return itemUnit.itemCount; } }
	public bool isValid { get { return null != itemData; } }
	/// <summary>
	/// The copy builds a new ItemUnit and looks up the table row again instead of sharing this
	/// one's.
	/// </summary>
	public ItemUnitEx Clone() { return new ItemUnitEx(itemID, itemCount); }
}
