/// <summary>
/// Tabs of the shop's expansion category (ShopPopUp sub category numbers).
/// </summary>
public static class ShopMenuExpandTBL
{
	public static class Type
	{
		public const int Inventory = 1;	// inventory slots
	}
}
