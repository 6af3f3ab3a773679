/*
 * Draws one card-pack row in the staff exp-up list. Apply or Adjust stores the helper item and
 * redraws the icon, exp value, name, stack count and used count from it, and Apply also clears the
 * selection highlight. SetSelected tints the highlight by selection role and then toggles it. A
 * click passes the stored helper item to onClickCardPack.
 */
using Staff.Expup;
using UnityEngine;

using Unit;
using Manage;
using System;

public class StaffExpCardPackItemUI : UIBase
{
    public Action<StaffExpupHelper.HelpItem> onClickCardPack;

    [SerializeField]
    Unit.ItemUnitUI itemUI;
    [SerializeField]
    UILabel label_ExpValue;
    [SerializeField]
    UILabel label_ItemDesc;
    [SerializeField]
    UILabel label_ItemCount;
    [SerializeField]
    UILabel label_ItemUsedCount;

    [SerializeField]
    UISprite sprite_SelectBG;
    
    public StaffExpupHelper.HelpItem helpItem { get; private set; }
    /// <summary>
    /// Built anew on every read from the helper's item data and used count, so helpItem must
    /// already be set.
    /// </summary>
    public ItemUnit itemUnit { get { return new ItemUnit(helpItem.itemData, helpItem.usedCount); } }
    public int uniqueID { get { return helpItem.uniqueID; } }
    public ItemTBLData tblData { get { return helpItem.itemTBLData; } }
    public ItemData itemData { get { return helpItem.itemData; } }
    /// <summary>
    /// False both before any item is stored and when the stored item reports itself invalid.
    /// </summary>
    public bool isValid { get { return null != helpItem && helpItem.isValid ? true : false; } }

    public override void Init()
    {
        base.Init();

        SetStaticUI();
    }

    public void Apply(StaffExpupHelper.HelpItem hpItem)
    {
        Adjust(hpItem);

        SetSelected(false);
    }

    public void Adjust(StaffExpupHelper.HelpItem hpItem)
    {
        SetData(hpItem);

        SetItemIcon();
        SetItemExp();
        SetItemName();
        SetItemCount();
        SetItemUsedCount();
    }

    /// <summary>
    /// The tint is set even when hiding. A role other than Src or Dest keeps the previous tint and
    /// only toggles visibility.
    /// </summary>
    public void SetSelected(bool isActive, StaffCard.SelectType type = StaffCard.SelectType.Src)
    {
        switch (type)
        {
            case StaffCard.SelectType.Src:
                {
                    UIUtil.SetColor(sprite_SelectBG, ContentsColorTBL.GetColor(13));
                    break;
                }
            case StaffCard.SelectType.Dest:
                {
                    UIUtil.SetColor(sprite_SelectBG, ContentsColorTBL.GetColor(21));
                    break;
                }
        }

        UIUtil.SetActive(sprite_SelectBG, isActive);
    }

    public void OnClickCardPack()
    {
        if (null != onClickCardPack)
            onClickCardPack(helpItem);
    }

    public void OnSoundByMenu()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    void SetStaticUI()
    {
        // Fixed caption on a child found by name under this row.
        UIUtil.SetLabel(transform, "LabelGx_ItemExpDesc", 929463);
    }

    /// <summary>
    /// Every Set step below reads this stored item, so it must run first in Adjust.
    /// </summary>
    void SetData(StaffExpupHelper.HelpItem hpItem)
    {
        helpItem = hpItem;
    }

    void SetItemIcon()
    {
        itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
        itemUI.Apply(new ItemUnit(helpItem.itemData, helpItem.usedCount), false);
    }

    void SetItemExp()
    {
        UIUtil.SetLabel(label_ExpValue, Manage.Utility.GetMoneyText(helpItem.expData.exp));
    }

    void SetItemName()
    {
        UIUtil.SetLabel(label_ItemDesc, Manage.Utility.GetString(tblData.itemName));
    }

    void SetItemCount()
    {
        UIUtil.SetLabel(label_ItemCount, 
            Manage.Utility.GetStringFormat(929464, Manage.Utility.GetMoneyText(itemData.nStackCount)));
    }

    void SetItemUsedCount()
    {
        // The first number comes from an ItemUnit built with helpItem.usedCount and the second is
        // the stack count, both formatted through GetMoneyText.
        UIUtil.SetLabel(label_ItemUsedCount,
            Manage.Utility.GetStringFormat(929465, Manage.Utility.GetMoneyText(itemUnit.itemCount), Manage.Utility.GetMoneyText(itemData.nStackCount)));
    }
}
