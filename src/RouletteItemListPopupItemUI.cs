/*
 * Shows one item in a popup list row through a serialized ItemUnitUI and reports clicks on it.
 * Apply records the item's ID and sets up the icon widget. OnClickItemDetail later hands that
 * recorded ID to whatever handler was assigned to onClickItemDetail, so Apply must run first for a
 * click to carry a real ID.
 */
using UnityEngine;
using Manage.App;
using Unit;

public class RouletteItemListPopupItemUI : UIBase 
{
	[SerializeField] ItemUnitUI itemUI;
    public delegate void dgOnClickItemDetail(int itemID);
    public dgOnClickItemDetail onClickItemDetail;

    #region 기존변수
    /// <summary>
    /// Holds the ID from the last non-null Apply; it stays 0 until then, and a null Apply leaves
    /// the previous ID in place.
    /// </summary>
    private int currItemID { get; set; }
    #endregion

    public void Apply(ItemUnitEx itemData)
    {
        if (itemData == null)
            return;

        currItemID = itemData.itemID;
        
        SetMainItemGroup(itemData);
    }

    private void SetMainItemGroup(ItemUnitEx data)
    {
        if (data == null)
            return;
        if (null != itemUI)
        {
            // No tooltip is attached here, unlike the result list slots, and the 128 icon prefab
            // is used.
            itemUI.SetToolTip(null);
            itemUI.SetViewer(new ItemUnitUI.Viewer(false, true));
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
            itemUI.Apply(new ItemUnit(data.itemID, data.itemCount));
        }
  
    }

    //화폐 관련 아이템이라면 true반환
    private bool CheckMoneyType(ItemUnitEx data)
    {
        // Only the Cash, Mileage and GameMoney effect categories count; any other category returns
        // false.
        if (data.itemData.effectCategory == ITEM_EFFECT_CATEGORY.Cash
           || data.itemData.effectCategory == ITEM_EFFECT_CATEGORY.Mileage
           || data.itemData.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney)
        {
            return true;
        }

        return false;
    }

    #region ClickBtnCheckArea

	public void OnClickItemDetail()
    {
        if (onClickItemDetail != null)
            onClickItemDetail(currItemID);
    }
    #endregion
}
