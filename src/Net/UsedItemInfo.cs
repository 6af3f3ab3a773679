namespace Net
{
	/// <summary>An inventory item used by a season action (condition, stamina).</summary>
	public class UsedItemInfo
	{
		public int uID;
		public int itemID;
		public int effectCategory;
		public int usedCount;
		public int remainCount;
	}
}
