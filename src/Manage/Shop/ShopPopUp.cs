namespace Manage.Shop
{
    /// <summary>
    /// Opens the shop popup from the team management screens: the normal shop on its item
    /// category, where equipment is sold.
    /// </summary>
    public static class ShopPopUp
    {
        public static void Open(TeamManage.ShopData.ShopType shopType, TeamManage.ShopData.ShopEquipTabType tabType)
        {
            global::ShopPopUp.Open((int)GoodsCategory.Item, (int)tabType);
        }
    }
}
