/*
 * Shows one price option inside the price list. Setup resets the slot to an empty, unselected
 * state. Apply fills the amount, bonus layout and price for one GoodsSlotData and marks the slot
 * selected or not. SetAmountText writes the amount label first, and SetGoodsType then overwrites
 * it for item property 1 or 2. Clicks report slotIdx through onClickSlot, and toggle changes
 * recolour the amount label.
 */
using UnityEngine;


public class Element_PriceSlot : MonoBehaviour 
{
	/// <summary>
	/// Receives slotIdx when the slot is clicked.
	/// </summary>
	public dgOnUIEventArg1 onClickSlot;

    [SerializeField]
    UIToggle toggle;

    [SerializeField]
    UISprite sprite_BG;

    [SerializeField]
    UILabel label_ItemCnt;

    [SerializeField]
    GoodsPriceUI priceUI;
    
    [SerializeField]
    GameObject bonusBoth;

    [SerializeField]
    UILabel label_Bonus_both;
    
    [SerializeField]
    UILabel label_Mileage_both;
    
    [SerializeField]
    GameObject bonusSingle;

    [SerializeField]
    GameObject bonusSingle_Bonus;

    [SerializeField]
    UILabel label_Bonus_Single;

    [SerializeField]
    GameObject bonusSingle_Mileage;

    [SerializeField]
    UILabel label_Mileage_Single;

    [SerializeField]
    GameObject bonusNone;

    [SerializeField]
    ToolTip toolTip;

    public int slotIdx { get; private set; }
    public int itemCount { get; private set; }

    public void Setup(int slotIdx)
    {
        UIUtil.SetActive(label_ItemCnt, false);
        UIUtil.SetColor(sprite_BG, CustomColor.Color_09);
        UIUtil.SetToggle(toggle, false);

        UIUtil.SetActive(bonusNone, false);
        UIUtil.SetActive(bonusSingle, false);
        UIUtil.SetActive(bonusBoth, false);
        UIUtil.SetActive(toolTip, false);

        this.slotIdx = slotIdx;

        // The price display is applied with no goods and no slot until Apply fills it.
        priceUI.Apply(null, null);
    }

    void SetAmountText(GoodsSlotData slotData, bool isDayLimit)
    {
        UIUtil.SetActive(label_ItemCnt, true);

        // A day-limit item puts string 936355 after the count; otherwise "x" comes before it with
        // no space, so saleCount 3 gives "x3".
        if (isDayLimit)
            UIUtil.SetLabel(label_ItemCnt, string.Format("{0}{1}", slotData.saleCount, Manage.Utility.GetString(936355)));
        else
            UIUtil.SetLabel(label_ItemCnt, string.Format("{0}{1}", "x", slotData.saleCount));
    }

    public void Apply(GoodsData goods, GoodsSlotData slotData, bool isDayLimit, bool isSelect = false)
    {
        UIUtil.SetColor(sprite_BG, CustomColor.Color_07);
        UIUtil.SetToggle(toggle, true);

        ItemTBLData item_data = ItemTBL.GetData(goods.itemUID);
        
        SetAmountText(slotData, isDayLimit);
        // Runs after SetAmountText and overwrites its label for property 1 or 2; for other
        // properties, the SetAmountText label stays.
        SetGoodsType(goods.itemUID, slotData.saleCount);
        SetBonus(slotData, goods);
        priceUI.Apply(goods, slotData);

        UIUtil.SetColor(label_ItemCnt, isSelect ? CustomColor.Color_07 : CustomColor.Color_10);

        if(null != toggle)
        {
            toggle.Set(isSelect, true);
        }
    }

    void SetGoodsType(int goodsUID, int itemCount)
    {
        // ItemTBL must hold an entry for goodsUID, because itemdata is read without a null check.
        ItemTBLData itemdata = ItemTBL.GetData(goodsUID);
        // For property 1, money, cash and mileage read "x1" whatever the count is, and other
        // categories read "x 5" for a count of 5, with a space.
        if(itemdata.itemProperty == 1)
        {
            switch (itemdata.effectCategory)
            {
				case ITEM_EFFECT_CATEGORY.GameMoney:
				case ITEM_EFFECT_CATEGORY.Cash:
				case ITEM_EFFECT_CATEGORY.Mileage:
                    UIUtil.SetLabel(label_ItemCnt, "x1");
                    break;
                default:
                    UIUtil.SetLabel(label_ItemCnt, string.Format("{0} {1}", "x", itemCount));
                    break;
            }
        }
        else if (itemdata.itemProperty == 2)
        {
            UIUtil.SetLabel(label_ItemCnt, string.Format("{0} {1}", itemCount, Manage.Utility.GetString(936355)));
        }
    }

    void SetBonus(GoodsSlotData slotData, GoodsData goods)
    {
        // Counts the bonus kinds present, item and/or mileage: 0 shows bonusNone, 1 shows the
        // single layout and 2 shows the both layout; Setup hid all three beforehand.
        int tempCount = 0;
        if (slotData.hasBonusItem())
            tempCount++;
        if (slotData.bonusMileage > 0)
            tempCount++;

        switch (tempCount)
        {
            case 1:
                UIUtil.SetActive(bonusSingle, true);

                if (slotData.hasBonusItem())
                {
                    // Only the unused child is hidden here; the used child keeps whatever active
                    // state it already had.
                    UIUtil.SetActive(bonusSingle_Mileage, false);
                    SetBonusItem(goods, slotData, label_Bonus_Single);
                }
                if (slotData.bonusMileage > 0)
                {
                    UIUtil.SetActive(bonusSingle_Bonus, false);
                    SetMileage(slotData.bonusMileage, label_Mileage_Single);
                }
                break;
            case 2:
                UIUtil.SetActive(bonusBoth, true);
                SetBonusItem(goods, slotData, label_Bonus_both, true);
                SetMileage(slotData.bonusMileage, label_Mileage_both);
                break;
            default:
                UIUtil.SetActive(bonusNone, true);
                break;
        }
    }

    void SetBonusItem(GoodsData goods, GoodsSlotData slotData, UILabel lb, bool bReplace = false)
    {
        if (goods.eventType == GoodsEventType.PayBack)
        {
            UIUtil.SetLabel(lb, goods.tagTitle);
            UIUtil.SetActive(toolTip, true);
            string itemName = string.Format("{0}", Manage.Utility.GetItemName(slotData.bonusItemUID, slotData.bonusCount, true));
            // The tooltip gets limitCount, the item name and limitNowCount % limitCount; for
            // example, 10 and 23 give 3. limitCount must be non-zero, because integer modulo by
            // zero throws.
            toolTip.SetString(string.Format(Manage.Utility.GetString(936506), goods.limitCount, itemName, goods.limitNowCount % goods.limitCount));
        }
        else
        {
            string bonus = string.Format(Manage.Utility.GetString(936507), Manage.Utility.GetItemName(slotData.bonusItemUID, slotData.bonusCount, true));
            // bReplace, which the both layout passes, turns newlines into spaces so the text fits
            // on one line.
            if (bReplace)
                UIUtil.SetLabel(lb, bonus.Replace(System.Environment.NewLine, " "));
            else
                UIUtil.SetLabel(lb, bonus);
        }
    }

    void SetMileage(int bonusMileage, UILabel lb)
    {
        UIUtil.SetLabel(lb, string.Format(Manage.Utility.GetString(936505), Manage.Utility.GetMoneyText(bonusMileage, false)));
    }
    
    public void OnClickSlot()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (onClickSlot != null)
        {
            onClickSlot(slotIdx);
        }
    }

    public void OnChangeValue()
    {
        // A selected toggle turns the count label Color_07 and an unselected one Color_10,
        // matching the colouring in Apply.
        UIUtil.SetColor(label_ItemCnt, toggle.value ? CustomColor.Color_07 : CustomColor.Color_10);
    }
}
