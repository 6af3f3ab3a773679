/*
 * Draws one cell of the inventory list: the item's icon with its stack count, a name label that
 * reflects expiry, and a selection highlight. Apply stores the ItemData and builds the icon.
 * Update reruns SetItemName every frame, so a temporary item's remaining-time text stays current.
 * OnClick forwards the cell's item to onClickItem, and CheckSelect turns the highlight on or off.
 */
using UnityEngine;

public class InventoryGroupItemsUI : UIBase
{

    /// <summary>
    /// Must be assigned before the cell is clicked; OnClick invokes it directly.
    /// </summary>
    public System.Action<ItemData> onClickItem;

    [SerializeField]
    Unit.ItemUnitUI itemUI;

    [SerializeField]
    GameObject select;

    public ItemData itemData { get; private set; }
    public UILabel label_ItemName { get; private set; }

    public void Apply(ItemData _data)
    {
        itemData = _data;

        if (itemData != null)
        {
            ItemTBLData data = ItemTBL.GetData(itemData.nItemID);
            // itemData already holds the new item here, so for an unknown ID the cell logs an
            // error and keeps the icon and label it drew before.
            if (data == null)
            {
                Debug.LogError(string.Format("아이템이 없습니다.{0}", itemData.nItemID.ToString()));
                return;
            }
        
            if (null != itemUI)
            {
                itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
                itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK64));
                itemUI.Apply(new ItemUnit(_data.nItemID, _data.nStackCount));
                SetItemName(itemData);
            }
        }
    }
    

    public void Update()
    {
        SetItemName(itemData);
    }
    
    public void OnClick()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        onClickItem(itemData);
    }

    public void CheckSelect(ItemData _data)
    {
        // A cell counts as selected only when both the unique ID and the item ID match; if either
        // side is null, it is not selected.
        bool isSelect = _data != null && itemData != null && itemData.nUniqueID == _data.nUniqueID && itemData.nItemID == _data.nItemID;
        select.SetActive(isSelect);
    }

    void SetItemName( ItemData itData )
    {
        if (null == itData)
            return;

        // The label is looked up once by the child name "Label_ItemName" and then cached for later
        // frames.
        if (null == label_ItemName)
        {
            label_ItemName = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_ItemName");
        }
        
        // A temporary item shows its remaining time in blue until it expires, then string 926217
        // in red. A permanent item only has its color reset; its text is left as it was.
        if (itData.isTemporary)
        {
            if (false == itData.nExpireTimer.isExpire)
            {
                UIUtil.SetLabel(label_ItemName, Manage.Utility.ToExpireTimerStringStyle2(ref itData.nExpireTimer));
                UIUtil.SetColor(label_ItemName, ContentsColorTBL.GetColor(ContentsColor.BlueStyle01));
            }
            else
            {
                UIUtil.SetLabel(label_ItemName, 926217);
                UIUtil.SetColor(label_ItemName, ContentsColorTBL.GetColor(ContentsColor.RedStyle01));
            }
        }
        else
        {
            UIUtil.SetColor(label_ItemName, ContentsColorTBL.GetColor(ContentsColor.Default));            
        }
    }
}
