/// <summary>
/// Main tabs of the shop popup by name (ShopPopUp main category numbers).
/// </summary>
public static class ShopTabName
{
    public const int eST_Item = (int)GoodsCategory.Item;
}
