/*
 * Draws one reward row of the mission package purchase popup: the step label, the item icon with a
 * tooltip, and a count shown as a money amount for currency-type items or as "x N" otherwise;
 * deriving from UIDragScrollView lets a drag on the row scroll its list.
 */
using UnityEngine;

public class MissionPackageRewardItemUI : UIDragScrollView
{
    [SerializeField]
    UILabel label_Step;
    [SerializeField]
    UILabel label_Count;
    [SerializeField]
    Unit.ItemUnitUI itemUnit;

    public void Apply(ShopDirectListData data)
    {
        if(data == null)
        {
            return;
        }

        SetStep(data.missionStep);
        SetItemInfo(data.missionRewardItemID, data.missionRewardItemCount);
    }

    void SetStep(byte step)
    {
        UIUtil.SetLabel(label_Step, Manage.Utility.GetStringFormat(936410, step));
    }

    /// <summary>
    /// The icon is set before the table lookup, so an unknown item ID still shows its icon but
    /// leaves the count label unchanged. A Cash item with count 5000 goes through
    /// GetMoneyText(5000); any other category with count 3 shows "x 3".
    /// </summary>
    void SetItemInfo(int itemID, int itemCount)
    {
        if(itemUnit != null)
        {
            itemUnit.SetToolTip(Singleton<ItemToolTip>.Inst, false);
            itemUnit.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
            itemUnit.Apply(new ItemUnit(itemID, itemCount), true);
        }
        
        string countMsg = string.Empty;
        ItemTBLData itemData = ItemTBL.GetData(itemID);
        if(itemData == null)
        {
            return;
        }

        switch((ITEM_EFFECT_CATEGORY)itemData.itemEffectCategory)
        {
            case ITEM_EFFECT_CATEGORY.GameMoney:
            case ITEM_EFFECT_CATEGORY.Cash:
            case ITEM_EFFECT_CATEGORY.Mileage:
                countMsg = Manage.Utility.GetMoneyText(itemCount);
                break;
            default:
                countMsg = string.Format("x {0}", itemCount);
                break;
        }
        UIUtil.SetLabel(label_Count, countMsg);
    }
}
