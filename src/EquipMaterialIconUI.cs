/*
 * Shows one required material as an icon with an owned/required count, and reports clicks by its
 * slot index. Apply stores the index and unit, then draws the icon and the count. SetSelected lets
 * a parent highlight the one slot whose index matches.
 */
using UnityEngine;

public class EquipMaterialIconUI : UIBase
{
    public System.Action<int> onClick;

    public int index { get; private set; }
    public ItemUnit unitData { get; private set; }

    [SerializeField] private Unit.ItemUnitUI unit_ItemUnit;
    [SerializeField] private UIWidget uiAlpha;
    [SerializeField] private UISprite sprite_Selected;
    [SerializeField] private UILabel label_ItemCount;

    public override void Init()
    {
        base.Init();
    }

    public void Apply(int index, ItemUnit itemUnit)
    {
        this.index = index;
        unitData = itemUnit;

        SetItemIcon(itemUnit);
        SetItemCount(itemUnit);
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(index);
        }

    }

    public void SetSelected(int selIndex)
    {
        UIUtil.SetActive(sprite_Selected, index.Equals(selIndex));
    }

    private void SetItemIcon(ItemUnit itemUnit)
    {
        unit_ItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
        unit_ItemUnit.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
        unit_ItemUnit.Apply(new ItemUnit(itemUnit.itemID, itemUnit.itemCount), false);
    }

    private void SetItemCount(ItemUnit itemUnit)
    {                
        // The owned count is the inventory stack for this item ID, or 0 when it is not held. With
        // 3 owned of 5 required, the label reads "3/5" with the owned part wrapped in markup and
        // the icon dimmed to alpha 0.5. With 5 or more owned, it reads a plain "5/5" at full
        // alpha.
        int curItemCount = 0;
        ItemData item = Singleton<ItemManager>.Inst.GetItemByItemID(itemUnit.itemID);
        if (item != null)
        {
            curItemCount = item.nStackCount;
        }

        string itemCountStr = string.Empty;
        float colorA        = 1.0f;

        if (curItemCount >= itemUnit.itemCount)
        {
            itemCountStr = string.Format("{0}/{1}", curItemCount, itemUnit.itemCount);
        }
        else
        {
            itemCountStr = string.Format("[c][CE0030]{0}[-][474C54]/{1}", curItemCount, itemUnit.itemCount);
            colorA = 0.5f;
        }

        UIUtil.SetLabel(label_ItemCount, itemCountStr);
        UIUtil.SetColor(uiAlpha, colorA);
    }
}
