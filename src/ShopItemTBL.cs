/// <summary>
/// Shop tabs the lobby buttons open (ShopPopUp main categories, as GoodsCategory numbers them).
/// </summary>
public static class ShopItemTBL
{
	public static class TAP
	{
		public const int STAR		= (int)GoodsCategory.Mileage;
		public const int CHAIN		= (int)GoodsCategory.Chain;
		public const int MONTHLY	= (int)GoodsCategory.Monthly;
		public const int MISSION	= (int)GoodsCategory.MissionPackage;
	}
}
