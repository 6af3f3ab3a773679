/// <summary>
/// Shop main categories opened by name (ShopPopUp main category numbers).
/// </summary>
public static class ShopMenuCategoryTBL
{
	public static class Type
	{
		public const int Expansion = (int)GoodsCategory.Item;	// expansions are sold with the items
	}
}
