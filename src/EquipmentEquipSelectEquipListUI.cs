/*
 * Shows a filtered, sorted list of equipment as rows of five inside a recycling NGUI scroll view,
 * and passes row clicks and filter or sort choices on to listeners through its delegates. Apply
 * stores the source list and setInfo and builds customDatas through GetFilterDatas. RefreshFilter
 * filters again and then calls RefreshSort, which sorts customDatas in place; ApplyList then
 * slices it into lstGroupDatas and lays out the pooled row objects. As rows scroll, the wrap
 * content calls SetWrapContent, which maps each recycled row object to its row of data. ClearPool
 * has to run before ApplyList so that CreateWrapITems starts from an empty equipInfosWrapItems.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage.Equip;

public class EquipmentEquipSelectEquipListUI : UIBase
{
	[SerializeField] UILabel label_CurFilterName;
    [SerializeField] UILabel label_CurSortName;

    [SerializeField] GameObject goSpringPanel;
    [SerializeField] UIPanel uiPanel;
    [SerializeField] UIScrollView uiScrollView;
    [SerializeField] UIGrid uiGrid;
    [SerializeField] UIWrapContent uiWrapContent;

    [SerializeField] GameObject uiNullGroup;
    [SerializeField] GameObject uiPrefabItem;

    public EquipManageEquipmentFilterBoxUI uiEquipPitcherFilterBox;
    public EquipManageEquipmentFilterBoxUI uiEquipBatterFilterBox;
    public EquipManageEquipmentSortBoxUI uiEquipSortBox;

    public List<EquipBase> itemListDatas { get; private set; }
    public List<EquipSelectEquipInfosWrapItemsUI> equipInfosWrapItems { get; private set; }

    public System.Action<EquipBase> onEquipSelect;
    public System.Action<EquipBase> onEquipDelete;
    public dgOnUIEvent onClickFilterBox;
    public dgOnUIEvent onClickSortBox;
    public System.Action<TeamManage.Equip.EquipFilterType> onFilterType;
    public System.Action<TeamManage.Equip.EquipSortType> onSortType;

    GameObjectPool goPoolWrap;
    /// <summary>
    /// Used both as the number of pooled row objects and as the number of equipment per row, so
    /// changing it changes both.
    /// </summary>
    int wrapItemMaxCount = 5;

    /// <summary>
    /// The filtered and sorted view of itemListDatas that ApplyList lays out; GetFilterDatas
    /// returns a new list, so sorting it never reorders itemListDatas.
    /// </summary>
    public List<EquipBase> customDatas { get; private set; }
    /// <summary>
    /// Rows of up to wrapItemMaxCount equipment, padded with null rows until there are at least
    /// wrapItemMaxCount entries.
    /// </summary>
    public List<List<EquipBase>> lstGroupDatas { get; private set; }
    /// <summary>
    /// The setInfo last passed to Apply; SetWrapContent reuses it to restore the selection on
    /// recycled rows.
    /// </summary>
    public PlayerEquipManage.SetInfo setInfoClone { get; private set; }

    public override void Init()
    {
        base.Init();
        SetStaticUI();

        // The pool is created only once, so a repeated Init reuses it.
        if (null == goPoolWrap)
        {
            goPoolWrap = GameObjectPool.MakeComponent(gameObject, uiPrefabItem, wrapItemMaxCount, wrapItemMaxCount);
        }

        if (null == equipInfosWrapItems)
        {
            equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
        }

        if (null == lstGroupDatas)
        {
            lstGroupDatas = new List<List<EquipBase>>();
        }

        CreateWrapITems();

        if (null != uiEquipPitcherFilterBox)
        {
            uiEquipPitcherFilterBox.Init();
            // Both filter boxes report to the same OnEquipFilter, which only forwards the chosen
            // type through onFilterType.
            uiEquipPitcherFilterBox.onClickEquipmentFilter =
                new EquipManageEquipmentFilterBoxUI.dgOnClickEquipmentFilter(OnEquipFilter);
        }
        if (null != uiEquipBatterFilterBox)
        {
            uiEquipBatterFilterBox.Init();
            uiEquipBatterFilterBox.onClickEquipmentFilter = 
                new EquipManageEquipmentFilterBoxUI.dgOnClickEquipmentFilter(OnEquipFilter);
        }
        if (null != uiEquipSortBox)
        {
            uiEquipSortBox.Init();
            uiEquipSortBox.onClickEquipmentSort =
                new EquipManageEquipmentSortBoxUI.dgOnClickEquipmentSort(OnEquiprSort);
        }
    }

    /// <summary>
    /// Takes wrapItemMaxCount row objects from the pool as children of the wrap content, wires
    /// their select and delete callbacks back to this class, and hides them until ApplyList shows
    /// them. Indexing by i expects equipInfosWrapItems to be empty on entry, as it is after
    /// ClearPool.
    /// </summary>
    void CreateWrapITems()
    {
        for (int i = 0; i < wrapItemMaxCount; i++)
        {
            equipInfosWrapItems.Add(goPoolWrap.AddChild(uiWrapContent.gameObject).GetComponent<EquipSelectEquipInfosWrapItemsUI>());
            equipInfosWrapItems[i].onSelectEquip = OnSelectEquip;
            equipInfosWrapItems[i].onDeleteEquip = OnDeleteEquip;
            equipInfosWrapItems[i].Init();
            equipInfosWrapItems[i].gameObject.SetActive(false);
            equipInfosWrapItems[i].name = i.ToString() + "_wrapitem";
        }
        // Lines up the new children in the wrap content's default positions before any data is
        // applied.
        uiWrapContent.ResetChildPositions();
    }

    /// <summary>
    /// Empties the row list and calls goPoolWrap.Remove on the wrap content, so the next
    /// CreateWrapITems builds a new set of row objects.
    /// </summary>
    void ClearPool()
    {
        if (null == equipInfosWrapItems)
        {
            equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
        }
        equipInfosWrapItems.Clear();
        goPoolWrap.Remove(uiWrapContent.gameObject);
    }

    public void Apply(PlayerEquipManage.SetInfo setInfo, List<EquipBase> lstData)
    {
        ClearPool();
        setInfoClone = setInfo;
        itemListDatas = lstData;

        // When the filter type is All, customDatas is filled here but neither sorted nor laid out;
        // the rows appear only once RefreshSort or RefreshFilter runs.
        customDatas = GetFilterDatas(setInfo);

        if (TeamManage.Equip.EquipFilterType.All != setInfo.equipFilterType)
        {
            RefreshFilter(setInfo);
        }
    }

    /// <summary>
    /// Rebuilds the visible list from customDatas, and does nothing while customDatas is null.
    /// </summary>
    void ApplyList()
    {
        if (null != customDatas)
        {
            CreateWrapITems();

			int groupCount = 0;
            int remainCount = 0;

            if (null != customDatas && 0 < customDatas.Count)
            {
                // For 12 items, groupCount is 2 and remainCount is 2, so the rows hold 5, 5 and 2
                // items, and two null rows are then added to reach five entries.
                groupCount = customDatas.Count / wrapItemMaxCount;
                remainCount = customDatas.Count % wrapItemMaxCount;
            }

            int teamCount = 0;
            lstGroupDatas.Clear();
            SetMaximumItem(groupCount, ref teamCount, customDatas);
            SetMinimumItem(remainCount, ref teamCount, customDatas);

            int groupItemCount = lstGroupDatas.Count;
            if (groupItemCount < wrapItemMaxCount)
            {
                for (int i = 0; i < wrapItemMaxCount - groupItemCount; i++)
                {
                    // Null rows keep the list at least as long as the set of row objects; those
                    // row objects still receive Apply with a null row.
                    lstGroupDatas.Add(null);
                }
            }

            uiWrapContent.maxIndex = 0;
            // The wrap content's indices run from maxIndex down to minIndex, so with five rows
            // realIndex ranges from 0 to -4, and SetWrapContent maps it back with Mathf.Abs.
            uiWrapContent.minIndex = -(lstGroupDatas.Count - 1);
            uiWrapContent.onInitializeItem = SetWrapContent;

            for (int i = 0; i < wrapItemMaxCount; i++)
            {
                // After padding, lstGroupDatas.Count is at least wrapItemMaxCount, so this shows
                // every row object.
                equipInfosWrapItems[i].gameObject.SetActive(lstGroupDatas.Count > i);
                if (lstGroupDatas.Count > i)
                {
                    equipInfosWrapItems[i].Apply(lstGroupDatas[i]);
                }
            }

            uiScrollView.ResetPosition();
            uiPanel.transform.localPosition = Vector3.zero;
            uiPanel.clipOffset = Vector2.zero;
            uiPanel.Refresh();

            uiGrid.Reposition();

            // Disables any SpringPanel on goSpringPanel so that a running spring does not move the
            // panel away from the position just reset.
            SpringPanel spring = goSpringPanel.GetComponent<SpringPanel>();
            if (null != spring)
            {
                spring.enabled = false;
            }

            SetNullGroup(customDatas);
            // After 0.3 seconds, OnInvork re-sorts the wrap children for the current scroll
            // position and repositions the grid. For a non-empty list, the waiting indicator stays
            // up until OnLoading hides it 0.5 seconds later.
            Invoke("OnInvork", 0.30f);
            if (0 < customDatas.Count)
            {
                WaitingUI.Active(true);
                {
                    Invoke("OnLoading", 0.5f);
                }
            }
        }
    }

    void OnInvork()
    {
        uiWrapContent.SortBasedOnScrollMovement();
        uiGrid.Reposition();
    }

    void OnLoading()
    {
        WaitingUI.Active(false);
    }

    /// <summary>
    /// Called by the wrap content whenever a row object is recycled. realIndex is 0 or negative
    /// here, so a realIndex of -3 becomes row 3 of lstGroupDatas; indices outside the list are
    /// ignored. After the new data is applied, the selection is set again on every row object.
    /// </summary>
    public void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
    {
        int absIndex = (realIndex == 0) ? 0 : Mathf.Abs(realIndex);
        if (!IsVilidWrapItem(absIndex))
        {
            return;
        }

        equipInfosWrapItems[wrapIndex].Apply(lstGroupDatas[absIndex]);
        SetSelected(setInfoClone);
    }

    bool IsVilidWrapItem(int realIndex)
    {
        if (0 <= realIndex && realIndex < lstGroupDatas.Count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends groupCount full rows, taking items in order from lstData starting at curCount.
    /// curCount is passed by reference, so SetMinimumItem continues where this method stops.
    /// </summary>
    void SetMaximumItem(int groupCount, ref int curCount, List<EquipBase> lstData)
    {
        if (0 < groupCount)
        {
            for (int i = 0; i < groupCount; i++)
            {
                List<EquipBase> items = new System.Collections.Generic.List<EquipBase>();
                for (int j = 0; j < wrapItemMaxCount; j++)
                {
                    items.Add(lstData[curCount++]);
                }
                lstGroupDatas.Add(items);
            }
        }
    }

    /// <summary>
    /// Appends one final partial row of remainCount items, or nothing when the count divides
    /// evenly.
    /// </summary>
    void SetMinimumItem(int remainCount, ref int curCount, List<EquipBase> lstData)
    {
        if (0 < remainCount)
        {
            List<EquipBase> items = new System.Collections.Generic.List<EquipBase>();
            for (int i = 0; i < remainCount; i++)
            {
                items.Add(lstData[curCount++]);
            }
            lstGroupDatas.Add(items);
        }
    }

    /// <summary>
    /// Updates the filter and sort labels, sorts customDatas in place and lays out the list again.
    /// It does not filter again, so a changed filter type needs RefreshFilter.
    /// </summary>
    public void RefreshSort(PlayerEquipManage.SetInfo setInfo)
    {
        SetCurrFilterSort(setInfo);
        GetSortList(setInfo);
        ApplyList();
    }

    /// <summary>
    /// Rebuilds customDatas from the full itemListDatas with the current filter, then sorts, lays
    /// out and sets the selection again.
    /// </summary>
    public void RefreshFilter(PlayerEquipManage.SetInfo setInfo)
    {
        ClearPool();
        customDatas = GetFilterDatas(setInfo);

        RefreshSort(setInfo);

        SetSelected(setInfo);
    }

    void GetSortList(PlayerEquipManage.SetInfo setInfo)
    {
        // The early return checks the source list, not customDatas.
        if (null == itemListDatas || 0 >= itemListDatas.Count)
        {
            return;
        }

        switch (setInfo.equipSortType)
        {
            case TeamManage.Equip.EquipSortType.High:
                customDatas.Sort(EquipBase.CompareHigh);
                break;
            // Low uses the High comparer and then reverses the result; sort types without a case
            // keep the filtered order.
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
    /// Returns a new list of the items in itemListDatas that Equip.Utility.IsFilter accepts, in
    /// their original order. A null or empty source gives an empty list, never null.
    /// </summary>
    List<EquipBase> GetFilterDatas(PlayerEquipManage.SetInfo setInfo)
    {
        List<EquipBase> tempLstData = new List<EquipBase>();

        if (null != itemListDatas && 0 < itemListDatas.Count)
        {
            foreach (var equipBase in itemListDatas)
            {
                if (Equip.Utility.IsFilter(setInfo, equipBase))
                {
                    tempLstData.Add(equipBase);
                }
            }
        }
        return tempLstData;
    }

    public void SetSelected(PlayerEquipManage.SetInfo setInfo)
    {
        foreach (var wrapItems in equipInfosWrapItems)
        {
            wrapItems.SetSelected(setInfo);
        }
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_EquipListDesc", 929131, null);
        UIUtil.SetLabel(transform, "Label_EquipStepNullText", 932150, null);
    }

    void SetNullGroup(List<EquipBase> lstData)
    {
        // The empty-state group is shown when the list is null or empty.
        bool isNull = (null != lstData && 0 < lstData.Count) ? false : true;
        UIUtil.SetActive(uiNullGroup, isNull);
    }

    void SetCurrFilterSort(PlayerEquipManage.SetInfo setInfo)
    {
        UIUtil.SetLabel(label_CurFilterName, Equip.Utility.GetCurFilterName(setInfo), null);
        UIUtil.SetLabel(label_CurSortName, Equip.Utility.GetCurSortName(setInfo), null);
    }

    public void OnSelectEquip(EquipBase eqListData)
    {
        if (null != onEquipSelect)
        {
            onEquipSelect(eqListData);
        }
    }

    public void OnDeleteEquip(EquipBase eqListData)
    {
        if (null != onEquipDelete)
        {
            onEquipDelete(eqListData);
        }
    }

    public void OnClickMoveShop()
    {
        ShopPopUp.Open(3, 1);
    }

    public void OnClickFilterBoxOpen()
    {
        // The menu sound plays even when no listener is attached.
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
        if (null != onClickFilterBox)
        {
            onClickFilterBox();
        }
    }

    public void OnClickSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
        if (null != onClickSortBox)
        {
            onClickSortBox();
        }
    }

    public void OnCloseBox()
    {
        uiEquipPitcherFilterBox.CloseFilterUI();
        uiEquipBatterFilterBox.CloseFilterUI();
        uiEquipSortBox.CloseSortUI();
    }

    /// <summary>
    /// Only the box that matches the selected player's role is applied; with no selected player,
    /// nothing happens.
    /// </summary>
    public void OpenFilterBox(PlayerEquipManage.SetInfo setInfo)
    {
        if (setInfo.isSelPlayer)
        {
            if (setInfo.selPlayer.isPitcher)
            {
                uiEquipPitcherFilterBox.Apply(setInfo.equipFilterType);
            }
            else
            {
                uiEquipBatterFilterBox.Apply(setInfo.equipFilterType);
            }
        }
    }

    public void OpenSortBox(PlayerEquipManage.SetInfo setInfo)
    {
        uiEquipSortBox.Apply(setInfo.equipSortType);
    }

    /// <summary>
    /// Only forwards the choice; the list changes when RefreshFilter or RefreshSort is later called
    /// with an updated setInfo.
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
}
