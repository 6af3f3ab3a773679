/// <summary>
/// Sub tabs of the shop's item tab by name: the inventory expansions.
/// </summary>
public static class ShopItemTabName
{
    public const int eSIT_Inventory = ShopMenuExpandTBL.Type.Inventory;
}
