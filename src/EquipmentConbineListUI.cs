/*
 * Shows a filtered, sorted list of equipment as rows in a recycling wrap list, and reports picks
 * and filter or sort choices to its owner through delegates. Init builds a fixed set of row
 * objects from a pool and wires the row selection callback and the filter and sort boxes. Apply
 * then stores the setting and the source list. RefreshFilter recomputes the filtered set and calls
 * RefreshSort, which sorts it, splits it into groups, binds the first rows and updates the labels.
 * While scrolling, the wrap content callback rebinds a recycled row to the group its index points
 * to, using the shared group list and the stored setting.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Manage.App.PlayerEquip;
using Manage.Shop;
using TeamManage.Equip;

public class EquipmentConbineListUI : UIBase
{
    public Action<int> onEquipSelect;
    /// <summary>
    /// Receives the EquipBase picked in any row, because Init routes every row's onSelectEquip
    /// through OnSelectEquip.
    /// </summary>
    public Action<EquipBase> onSelectEquip;

    /// <summary>
    /// Raised after the menu sound by OnClickFilterBoxOpen and OnClickSortBoxOpen; the owner
    /// decides what to open.
    /// </summary>
    public dgOnUIEvent onClickFilterBox;
    public dgOnUIEvent onClickSortBox;

    #region Control Buttons

    [SerializeField]
    UIButton button_Shop;
    [SerializeField]
    UILabel label_CurFilterName;
    [SerializeField]
    UILabel label_CurSortName;


    #region Scroll

    [SerializeField]
    UIPanel uiPanel;
    [SerializeField]
    UIScrollView uiScrollView;
    [SerializeField]
    UIGrid uiGrid;
    [SerializeField]
    UIWrapContent uiWrapContent;

    [SerializeField]
    UILabel label_EmptyDesc;

    #endregion


    public EquipManageEquipmentFilterBoxUI uiEquipFilterBox;
    public EquipManageEquipmentSortBoxUI uiEquipSortBox;

    /// <summary>
    /// Row objects created in Init, wrapItemMaxCount of them; the wrap content recycles these same
    /// objects while scrolling.
    /// </summary>
    public List<EquipSelectEquipInfosWrapItemsUI> equipInfosWrapItems { get; private set; }
    /// <summary>
    /// Unfiltered source list from Apply, held by reference; filtering reads it and does not change
    /// it.
    /// </summary>
    public List<EquipBase> itemListDatas { get; private set; }
    /// <summary>
    /// Subset of itemListDatas that passes the current filter, sorted in place by GetSortList.
    /// </summary>
    public List<EquipBase> customDatas { get; private set; }
    /// <summary>
    /// customDatas split in order into groups of up to wrapItemMaxCount items; one group fills one
    /// row.
    /// </summary>
    public List<List<EquipBase>> lstGroupDatas { get; private set; }

    /// <summary>
    /// Setting last passed to Apply; only Apply assigns it, and SetWrapContent uses it to restore
    /// the highlight on rebound rows.
    /// </summary>
    public EquipUpgrade.SetInfo setInfoClone { get; private set; }


    private GameObjectPool goPoolWrap;
    /// <summary>
    /// Serves as pool size, number of row objects and number of items per group at once, so
    /// changing it changes all three.
    /// </summary>
    int wrapItemMaxCount = 4;


    #endregion


    #region Abstract UIBase


    public override void Init()
    {
        base.Init();

        SetStaticUI();

        // The null checks let a repeated Init reuse the existing pool and lists instead of
        // replacing them.
        if (null == goPoolWrap)
        {
            goPoolWrap = GameObjectPool.MakeComponent(
                base.gameObject,
                UIManager.LoadOBJ(new UIResc("Equipment/EquipSelectEquipInfoWrapItemsUI")),
                wrapItemMaxCount, wrapItemMaxCount);
        }

        if (null == equipInfosWrapItems)
        {
            equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
        }

        if (null == lstGroupDatas)
        {
            lstGroupDatas = new List<List<EquipBase>>();
        }

        for (int i = 0; i < wrapItemMaxCount; i++)
        {
            // Each row is parented under the wrap content, gets the selection forward, and starts
            // hidden until ApplyList shows it.
            equipInfosWrapItems.Add(goPoolWrap.AddChild(uiWrapContent.gameObject).GetComponent<EquipSelectEquipInfosWrapItemsUI>());
            equipInfosWrapItems[i].onSelectEquip = OnSelectEquip;
            equipInfosWrapItems[i].Init();
            equipInfosWrapItems[i].gameObject.SetActive(false);
        }


        // The boxes are optional; when present, their choices are forwarded through onFilterType
        // and onSortType.
        if (null != uiEquipFilterBox)
        {
            uiEquipFilterBox.Init();
            uiEquipFilterBox.onClickEquipmentFilter = OnEquipFilter;
        }

        if (null != uiEquipSortBox)
        {
            uiEquipSortBox.Init();
            uiEquipSortBox.onClickEquipmentSort = OnEquiprSort;
        }
    }

    void ClearPool()
    {
        if (null == equipInfosWrapItems)
        {
            equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
        }
    }

    /// <summary>
    /// Entry point after Init: stores the setting and the source list, then RefreshFilter filters,
    /// sorts, lays out the rows and applies the selection.
    /// </summary>
    public void Apply(EquipUpgrade.SetInfo setInfo, List<EquipBase> lstData)
    {
        ClearPool();
        setInfoClone = setInfo;

        itemListDatas = lstData;
        customDatas = GetFilterDatas(setInfo);
        RefreshFilter(setInfo);
    }

    private void ApplyList()
    {

        if (null != customDatas)
        {
            int Max = 0;
            int Min = 0;
            if (null != customDatas && 0 < customDatas.Count)
            {
                // Example: 10 items give Max 2 full groups and Min 2 leftover items, so the groups
                // hold 4, 4 and 2.
                Max = customDatas.Count / wrapItemMaxCount;
                Min = customDatas.Count % wrapItemMaxCount;
            }

            int iCountPos = 0;
            // iCountPos walks customDatas across both helpers, so the leftover group starts where
            // the full groups ended.
            lstGroupDatas.Clear();

            SetMaximumItem(Max, ref iCountPos, customDatas);
            SetMinimumItem(Min, ref iCountPos, customDatas);

            uiWrapContent.onInitializeItem = SetWrapContent;
            // Wrap indices run from 0 down to minIndex, so with 3 groups realIndex spans 0, -1 and
            // -2, matching groups 0, 1 and 2.
            uiWrapContent.minIndex = -(lstGroupDatas.Count - 1);

            for (int i = 0; i < wrapItemMaxCount; i++)
            {
                // Rows without a group stay hidden; with 2 groups, rows 2 and 3 are hidden. Only
                // the first groups are bound here, and later groups are bound by SetWrapContent as
                // rows recycle.
                if (lstGroupDatas.Count <= i)
                {
                    equipInfosWrapItems[i].gameObject.SetActive(false);
                    uiGrid.Reposition();
                }
                else
                {
                    equipInfosWrapItems[i].gameObject.SetActive(true);
                    if (lstGroupDatas.Count > i)
                    { 
                        equipInfosWrapItems[i].Apply(lstGroupDatas[i]);
                    }
                    uiGrid.Reposition();
                }
            }

            uiWrapContent.SortBasedOnScrollMovement();

            uiScrollView.ResetPosition();

            // Scrolling turns on only from 3 groups up; with 1 or 2 groups the list stays fixed.
            uiScrollView.enabled = (3 <= lstGroupDatas.Count) ? true : false;

            // Panel position and clip offset are reset after ResetPosition, so the list starts
            // from the first group.
            uiPanel.transform.localPosition = Vector3.zero;
            uiPanel.clipOffset = Vector2.zero;
            uiPanel.Refresh();
            uiGrid.Reposition();
        }
    }


    void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
    {
        // realIndex from the wrap content is zero or negative. It is negated into a group index
        // and ignored when out of range, and the row's highlight is then refreshed from
        // setInfoClone.
        if (IsVilidWrapItem(realIndex))
        {
            equipInfosWrapItems[wrapIndex].Apply(lstGroupDatas[-realIndex]);
            SetSelected(setInfoClone);
        }
    }

    bool IsVilidWrapItem(int realIndex)
    {
        // Example: with 3 groups, realIndex -2 gives 2, which is valid; realIndex 1 gives -1 and
        // realIndex -3 gives 3, and both are rejected.
        int index = -realIndex;
        if (0 <= index && index < lstGroupDatas.Count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends groupCount groups of exactly wrapItemMaxCount items, advancing curCount; groupCount
    /// times wrapItemMaxCount items must remain from curCount on.
    /// </summary>
    void SetMaximumItem(int groupCount, ref int curCount, List<EquipBase> lstData)
    {
        if (0 < groupCount)
        {
            for (int i = 0; i < groupCount; i++)
            {
                List<EquipBase> tempGroupDatas = new List<EquipBase>();

                for (int j = 0; j < wrapItemMaxCount; j++)
                {
                    tempGroupDatas.Add(lstData[curCount++]);
                }

                lstGroupDatas.Add(tempGroupDatas);
            }
        }
    }

    /// <summary>
    /// Appends one final group with the remainCount items left, or nothing when remainCount is 0.
    /// </summary>
    void SetMinimumItem(int remainCount, ref int curCount, List<EquipBase> lstData)
    {
        if (0 < remainCount)
        {
            List<EquipBase> tempRemianGroupDatas = new List<EquipBase>();
            for (int i = 0; i < remainCount; i++)
            {
                tempRemianGroupDatas.Add(lstData[curCount++]);
            }
            lstGroupDatas.Add(tempRemianGroupDatas);
        }
    }

    /// <summary>
    /// Updates the labels, re-sorts customDatas, rebuilds the rows, then toggles the empty text. It
    /// keeps the current filtered set, so RefreshFilter is the call to use when the filter changes.
    /// </summary>
    public void RefreshSort(EquipUpgrade.SetInfo setInfo)
    {
        SetCurrFilterSort(setInfo);
        GetSortList(setInfo);
        ApplyList();
        SetEmptyDesc(setInfo);
    }

    public void RefreshFilter(EquipUpgrade.SetInfo setInfo)
    {
        ClearPool();
        // The filtered set is recomputed before sorting, and the selection is then reapplied to
        // every row.
        customDatas = GetFilterDatas(setInfo);
        RefreshSort(setInfo);
        SetSelected(setInfo);
    }

    /// <summary>
    /// Sorting is skipped when the source list is empty. Low sorts with the same comparer as High
    /// and then reverses the result, and any other sort type leaves the order unchanged.
    /// </summary>
    void GetSortList(EquipUpgrade.SetInfo setInfo)
    {
        if (null == itemListDatas || itemListDatas.Count <= 0)
        {
            return;
        }

        switch (setInfo.equipSortType)
        {
            case TeamManage.Equip.EquipSortType.High:
                customDatas.Sort(EquipBase.CompareHigh);
                break;
            case TeamManage.Equip.EquipSortType.Low:
                customDatas.Sort(EquipBase.CompareHigh);
                customDatas.Reverse();
                break;
            case TeamManage.Equip.EquipSortType.Latest:
                customDatas.Sort(EquipBase.CompareLatest);
                break;
        }

    }

    /// <summary>
    /// Returns a new list holding the items Equip.Utility.IsFilter accepts, in source order; the
    /// list is empty when there is no source data.
    /// </summary>
    List<EquipBase> GetFilterDatas(EquipUpgrade.SetInfo setInfo)
    {
        List<EquipBase> lstReturnDatas = new List<EquipBase>();

        if (null != itemListDatas && 0 < itemListDatas.Count)
        {
            foreach (var item in itemListDatas)
            {
                if (Equip.Utility.IsFilter(setInfo, item))
                {
                    lstReturnDatas.Add(item);
                }
            }
        }

        return lstReturnDatas;
    }
    /// <summary>
    /// Passes the setting to every row object, whether it is visible or not.
    /// </summary>
    public void SetSelected(EquipUpgrade.SetInfo setInfo)
    {
        foreach (var i in equipInfosWrapItems)
        {
            i.SetSelected(setInfo);
        }
    }

    #endregion


    #region StaticUI

    /// <summary>
    /// 정적인 문구들 셋팅
    /// </summary>
    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_EquipListDesc", 929131);
    }

    void SetCurrFilterSort(EquipUpgrade.SetInfo setInfo)
    {
        UIUtil.SetLabel(label_CurFilterName, Equip.Utility.GetCurFilterName(setInfo));
        UIUtil.SetLabel(label_CurSortName, Equip.Utility.GetCurSortName(setInfo));
    }

    /// <summary>
    /// Shows the empty label when no source item passes the filter, which includes a null or empty
    /// source list.
    /// </summary>
    void SetEmptyDesc(EquipUpgrade.SetInfo setInfo)
    {
        bool isEmpty = true;
        if (null != itemListDatas && 0 < itemListDatas.Count)
        {
            foreach (var item in itemListDatas)
            {
                if (Equip.Utility.IsFilter(setInfo, item))
                {
                    isEmpty = false;
                    break;
                }
            }
        }

        UIUtil.SetActive(label_EmptyDesc, isEmpty);
        UIUtil.SetLabel(label_EmptyDesc, 932151);
    }

    #endregion



    #region Event

    public void OnSelectEquip(EquipBase _eqBase)
    {
        if (null != onSelectEquip)
        {
            onSelectEquip(_eqBase);
        }
    }

    public void OnEquipSelect(int uID)
    {
        if (null != onEquipSelect)
        {
            onEquipSelect(uID);
        }
    }


    public void OnClickMoveShop()
    {
        Manage.Shop.ShopPopUp.Open(TeamManage.ShopData.ShopType.NORMAL, TeamManage.ShopData.ShopEquipTabType.EQUIP);
    }





    #region FilterBOX
    public void OnClickFilterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (null != onClickFilterBox)
        {
            onClickFilterBox();
        }
    }

    public void OnClickSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (null != onClickSortBox)
        {
            onClickSortBox();
        }
    }

    public void OnCloseBox()
    {
        uiEquipFilterBox.CloseFilterUI();
        uiEquipSortBox.CloseSortUI();
    }

    /// <summary>
    /// Applies the current filter type to the filter box; OpenSortBox does the same with the sort
    /// type.
    /// </summary>
    public void OpenFilterBox(EquipUpgrade.SetInfo setInfo)
    {
        uiEquipFilterBox.Apply(setInfo.equipFilterType);
    }

    public void OpenSortBox(EquipUpgrade.SetInfo setInfo)
    {
        uiEquipSortBox.Apply(setInfo.equipSortType);
    }

    public System.Action<TeamManage.Equip.EquipFilterType> onFilterType;
    public System.Action<TeamManage.Equip.EquipSortType> onSortType;

    /// <summary>
    /// Called by the filter box through the wiring in Init and forwarded to onFilterType;
    /// OnEquiprSort does the same for sort choices.
    /// </summary>
    public void OnEquipFilter(TeamManage.Equip.EquipFilterType type)
    {
        if (null != onFilterType)
        {
            onFilterType(type);
        }
    }

    public void OnEquiprSort(TeamManage.Equip.EquipSortType type)
    {
        if (null != onSortType)
        {
            onSortType(type);
        }
    }
    #endregion

    #endregion

}
