/*
 * Shows the icon and formatted name with count of a monthly-pass item, plus a description tooltip
 * only for items whose filter is Package. One Apply overload reads the item and count from goods
 * data, using the first slot's saleCount, and the other takes an item ID and count directly. Init
 * blanks the icon and name and disables the tooltip.
 */
using UnityEngine;

public class MonthlyPassItemInfoUI : UIBase
{
    [SerializeField]
    UITexture texture_ItemIcon;
    [SerializeField]
    UILabel label_ItemName;
    [SerializeField]
    ToolTip toolTip_PackageDesc;

    public override void Init()
    {
        base.Init();

        UIUtil.SetTexture(texture_ItemIcon, null);
        UIUtil.SetLabel(label_ItemName, string.Empty);
        UIUtil.SetEnable(toolTip_PackageDesc, false);
    }

    public void Apply(GoodsData data)
    {
        if (data == null)
        {
            return;
        }

        // The tooltip object is switched on and filled only for package items, and switched off
        // for every other item so a previous package description does not linger.
        ItemTBLData itemData = ItemTBL.GetData(data.itemUID);

        if(itemData.filter == ITEM_FILTER.Package)
        {
            toolTip_PackageDesc.gameObject.SetActive(true);
            string descMsg = Manage.Utility.GetString(itemData.itemDesc);
            toolTip_PackageDesc.SetString(descMsg);
        }
        else
        {
            toolTip_PackageDesc.gameObject.SetActive(false);
        }

        UIUtil.SetTexture(texture_ItemIcon, Manage.Utility.GetItemIcon(data.itemUID));
        UIUtil.SetLabel(label_ItemName, string.Format(Manage.Utility.GetString(936424), Manage.Utility.GetItemName(data.itemUID), data.slotData[0].saleCount));
    }

    /// <summary>
    /// Same display as the goods overload, but the count is passed in rather than read from a sale
    /// slot.
    /// </summary>
    public void Apply(int itemUID, long itemCount)
    {
        ItemTBLData itemData = ItemTBL.GetData(itemUID);

        if(itemData.filter == ITEM_FILTER.Package)
        {
            toolTip_PackageDesc.gameObject.SetActive(true);
            string descMsg = Manage.Utility.GetString(itemData.itemDesc);
            toolTip_PackageDesc.SetString(descMsg);
        }
        else
        {
            toolTip_PackageDesc.gameObject.SetActive(false);
        }

        UIUtil.SetTexture(texture_ItemIcon, Manage.Utility.GetItemIcon(itemUID));
        UIUtil.SetLabel(label_ItemName, string.Format(Manage.Utility.GetString(936424), Manage.Utility.GetItemName(itemUID), itemCount));
    }
}
