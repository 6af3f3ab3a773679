/*
 * Lists card packs for staff exp-up from a SetInfo and offers a filter box and a card-pack sort
 * box. The list widget calls back here for filtering, sorting, the selection state of each wrapped
 * row and card clicks, and each of those reads the current SetInfo, so Apply must be given one
 * before the list is used. Choosing a filter or sort stores it in SetInfo and can reapply the
 * whole list. A row is marked selected when its unique ID is among the SetInfo card-pack helper's
 * items.
 */
using Staff.Expup;
using System;
using Unit;
using UnityEngine;
using Utility = Staff.Expup.Utility;

public class StaffExpCardPackInvenListUI : UIBase
{
    public Action<int> onStaffSelect;
    public Action<StaffExpupHelper.HelpItem> onClickCard;
    public Action<Staff.FilterType> onFilterType;
    public Action<Staff.SortType> onSortType;

    [SerializeField]
    StaffExpCardPackListUI uiCardPackList;
    /// <summary>
    /// Rows currently built by the list widget, or null when no list widget is assigned.
    /// </summary>
    [SerializeField]
    BetterList<GameObject> lstCardUIs { get { return null != uiCardPackList ? uiCardPackList.lstCardUIs : null; } }
    public StaffInvenFilterBoxUI uiFilterBox;
    public StaffCardPackInvenSortBoxUI uiSortBox;

    public Staff.Expup.SetInfo setInfo { get; private set; }

    public override void Init()
    {
        base.Init();

        if (null != uiCardPackList)
        {
            uiCardPackList.Init();

            uiCardPackList.SetNullText(929529);

            uiCardPackList.onFilter = OnFiltering;
            uiCardPackList.onClickBase = OnClickCard;
            uiCardPackList.onWrapUpdate = SetSelected;
            uiCardPackList.onSorting = OnSorting;
        }

        if (null != uiFilterBox)
        {
            uiFilterBox.Init();
            uiFilterBox.onFilterType = OnStaffFilter;
            // Both boxes report closing through OnCloseBox, which hides both at once.
            uiFilterBox.onCloseEvent = OnCloseBox;
        }

        if(null != uiSortBox)
        {
            uiSortBox.Init();
            uiSortBox.onSortType = OnStaffSort;
            uiSortBox.onCloseEvent = OnCloseBox;
        }

        SetStaticUI();
    }

    void SetStaticUI()
    {
    }

    public void Apply(SetInfo _setInfo)
    {
        setInfo = _setInfo;
        ApplyList();
    }

    void ApplyList()
    {
        // The rows are refilled only when setInfo is marked as a target. Otherwise they stay as
        // they were, but empty text, selection and box closing still run.
        if (setInfo.isTarget)
            uiCardPackList.Apply(setInfo.lstCardPack, false);

        SetEmpty();
        SetSelected();
        OnCloseBox();
    }

    /// <summary>
    /// Stores no filter and the NewCoach sort without redrawing; the change shows on the next
    /// Apply.
    /// </summary>
    public void ResetFilter()
    {
        if (null != setInfo)
        {
            setInfo.SetFilterType(Staff.FilterType.None);
            setInfo.SetSortType(Staff.SortType.NewCoach);
        }
    }    

    void SetEmpty()
    {
        if (ExpModeType.Success == setInfo.modeType)
            uiCardPackList.SetNullText(929572);
        else
            uiCardPackList.SetNullText(929529);
    }

    public void SetSelected(StaffExpCardPackItemUI item)
    {
        if (null != item)
        {
            item.SetSelected(IsEqurlsByWrapCard(item.helpItem));
        }
    }

    public void SetSelected()
    {
        if (null != lstCardUIs && 0 < lstCardUIs.size)
        {
            foreach (var go in lstCardUIs)
            {
                StaffExpCardPackItemUI item = go.GetComponent<StaffExpCardPackItemUI>();
                if (null != item)
                    item.SetSelected(IsEqurlsByWrapCard(item.helpItem));
            }
        }
    }

    /// <summary>
    /// Linear scan of the helper's items by unique ID; a null item is never selected.
    /// </summary>
    bool IsEqurlsByWrapCard(StaffExpupHelper.HelpItem cpItem)
    {
        if (null != cpItem)
        {
            foreach (var item in setInfo.cardPackHelper.items)
            {
                if (item.uniqueID == cpItem.uniqueID)
                    return true;
            }
        }

        return false;
    }
    
    void OnClickCard(StaffExpupHelper.HelpItem stBase)
    {
        if (null != onClickCard)
            onClickCard(stBase);
    }

    public void OnClickFilterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != setInfo && null != uiFilterBox)
        {
            uiFilterBox.Apply(setInfo.filterType);
        }
    }

    public void OnClickSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != setInfo && null != uiSortBox)
        {
            uiSortBox.Apply(setInfo.sortTypeCardPack);
        }
    }

    public void OnCloseBox()
    {
        UIUtil.SetActive(uiFilterBox, false);
        UIUtil.SetActive(uiSortBox, false);
    }

    public void OnStaffFilter(Staff.FilterType type)
    {
        if (null == setInfo)
            return;

        // The list is rebuilt, and both boxes closed through ApplyList, only when SetFilterType
        // returns true.
        if (setInfo.SetFilterType(type))
            Apply(setInfo);
    }

    public void OnStaffSort(SortTypeByCardPack type)
    {
        if (null == setInfo)
            return;

        if (setInfo.SetSortTypeByCardPack(type))
            Apply(setInfo);
    }

    /// <summary>
    /// Without a SetInfo this returns false for every item.
    /// </summary>
    bool OnFiltering(StaffExpupHelper.HelpItem stBase)
    {
        if (null != setInfo)
            return Utility.FilteringByCardPack(setInfo.filterType, stBase);

        return false;
    }

    /// <summary>
    /// Without a SetInfo every pair compares as 0.
    /// </summary>
    int OnSorting(StaffExpupHelper.HelpItem lsb, StaffExpupHelper.HelpItem rsb)
    {
        if (null != setInfo)
            return StaffExpupHelper.HelpItem.Sorting(setInfo.sortTypeCardPack, lsb, rsb);

        return 0;
    }
}
