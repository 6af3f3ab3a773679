namespace TeamManage
{
	/// <summary>
	/// Which shop and which equipment tab the team management screens open.
	/// </summary>
	public static class ShopData
	{
		public enum ShopType
		{
			NORMAL,
		}

		public enum ShopEquipTabType
		{
			EQUIP,
		}
	}
}
