namespace Net
{
	/// <summary>An item used or deleted: how many went and how many are left.</summary>
	public class ItemUseInfo
	{
		public int useItemID;
		public int useCount;
		public int remainCount;

		public bool isValid { get { return useItemID > 0; } }
	}
}
