namespace Net
{
	/// <summary>Items obtained by opening a package, a money pack or a piece box, and the balances after.</summary>
	public class ItemOpenInfo
	{
		public enum OpenType
		{
			Package = 0,
			GameMoney,
			Piece,
		}

		public OpenType openType;
		public int openItemID;
		public byte packageType;
		public ItemUnitsEx obtainItems;
		public long remainPoint;
		public long remainCash;
		public long remainMileage;

		public ItemOpenInfo(int capacity)
		{
			openType = OpenType.Package;
			obtainItems = new ItemUnitsEx(capacity);
		}

		public ItemOpenInfo(OpenType type)
		{
			openType = type;
			obtainItems = new ItemUnitsEx();
		}

		public bool isValid { get { return openItemID > 0; } }
	}
}
