namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>One material item of an equipment transcend request (R_EQUIP_ENCHANT).</summary>
		public class TranscendItemInfo
		{
			public int uID;
			public int itemID;
			public int count;
		}
	}
}
