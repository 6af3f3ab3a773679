/*
 * Shows the bottom card list of a staff transcendence screen from a shared
 * StaffTranscentSceneSetInfo: material cards in the Select scene state and target cards otherwise.
 * Cards whose staff appears in selmaterialCards get the Src selection mark, and clicks are
 * forwarded through onClickCard. Filter and sort choices are stored in setInfo, and the list is
 * rebuilt through Apply only when setInfo reports a change. Init must run before Apply so that the
 * list callbacks are wired.
 */
using System;
using Staff;
using TeamManage;
using UnityEngine;

public class StaffTranscentInvenListUI : UIBase {
	#region Variable

    [SerializeField] StaffSmallCardListUI uiSmallCardList;
    public Action<int> onStaffSelect;
    public Action<StaffBase> onClickCard;
    public StaffInvenFilterBoxUI uiFilterBox;
    public StaffInvenSortBoxUI uiSortBox;

    public Action<Staff.FilterType> onFilterType;
    public Action<Staff.SortType> onSortType;

    /// <summary>
    /// Returns the inner list's card UI objects, or null when no list is assigned.
    /// </summary>
    [SerializeField] BetterList<GameObject> lstCardUIs { get { return null != uiSmallCardList ? uiSmallCardList.lstCardUIs : null; } }

    public StaffTranscentSceneSetInfo setInfo { get; private set; }

	#endregion // Variable

	#region Methods

	#region Base

    public override void Init() {
        base.Init ();

		if (null != uiSmallCardList) {
            uiSmallCardList.Init();
            uiSmallCardList.SetNullText(929833);
            uiSmallCardList.onFilter = OnFiltering;
            uiSmallCardList.onClickBase = OnClickCard;
            // Recycled cards are re-marked as the list updates them, so the selection marks stay
            // correct while scrolling.
            uiSmallCardList.onWrapUpdate = SetSelected;
            uiSmallCardList.onSorting = OnSorting;
        }

        if(null != uiFilterBox)
        {
            uiFilterBox.Init();
            uiFilterBox.onFilterType = OnStaffFilter;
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

	void SetStaticUI() {
        
	}

    //===================================================================================
        /*!
        @brief  초기화
        @param  스탭 트랜센던스 하단 리스트 셋업
    */
    public void Apply(StaffTranscentSceneSetInfo _setInfo)
    {
        setInfo = _setInfo;
        ApplyList();
    }

    void ApplyList()
    {
        // The Select state shows the material cards and any other state shows the target cards;
        // setInfo must be set before this runs.
        if (setInfo.sceneState == TeamManage.StaffManage.SceneState.Select)
        {
            uiSmallCardList.Apply(setInfo.materialCards, false);  // 최초조사
        }
        else
        {
            uiSmallCardList.Apply(setInfo.targetCards ,true);   //  강화조사
        }

        // After each rebuild the selection marks are re-applied and any open filter or sort box is
        // closed.
        SetSelected();
        OnCloseBox();
    }

    public void SetSelected(StaffCardUI item)
    {
        if (null != item)
            item.SetSelected(IsEqurlsByWrapCard(item.staffBase), StaffCard.SelectType.Src);
    }

    public void SetSelected()
    {
        if(lstCardUIs != null && 0 < lstCardUIs.size)
        {
            foreach (var go in lstCardUIs)
            {
                var card = go.GetComponent<StaffCardUI>();
                if(null != card)
                {
                    card.SetSelected(IsEqurlsByWrapCard(card.staffBase), StaffCard.SelectType.Src);
                }
            }
        }
    }

    /// <summary>
    /// A linear scan of selmaterialCards by uniqueID; a null staff is never treated as selected.
    /// </summary>
    bool IsEqurlsByWrapCard(StaffBase stBase)
    {
        if (null != stBase)
        {
            foreach(var item in setInfo.selmaterialCards)
            {
                if(item.uniqueID == stBase.uniqueID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    void OnClickCard(StaffBase stBase)
    {
        if(onClickCard != null)
            onClickCard(stBase);
    }

    public void OnClickFilterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (setInfo != null && null != uiFilterBox)
            uiFilterBox.Apply(setInfo.filterType);
    }

    //===================================================================================
    /*!
        @brief  정렬 박스 오픈
    */
    public void OnClickSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (setInfo != null && null != uiSortBox)
            uiSortBox.Apply(setInfo.sortType);
    }

    public void OnCloseBox()
    {
        UIUtil.SetActive(uiFilterBox, false);
        UIUtil.SetActive(uiSortBox, false);
    }

    public void OnStaffFilter(Staff.FilterType type)
    {
        if(setInfo == null)
        {
            return;
        }
        // The list is rebuilt only when SetFilterType returns true; sorting follows the same rule.
        if(setInfo.SetFilterType(type))
        {
            Apply(setInfo);
        }
    }
    public void OnStaffSort(Staff.SortType type)
    {
        if (setInfo == null)
        {
            return;
        }
        if (setInfo.SetSortType(type))
        {
            Apply(setInfo);
        }
    }


    bool OnFiltering (StaffBase stBase)
    {
        if(setInfo != null)
            return Staff.Utility.Filtering(setInfo.filterType, stBase);
        // Without setInfo, every staff member is filtered out and every pair compares as equal.
        return false;
    }

    int OnSorting(StaffBase lsb, StaffBase rsb)
    {
        if (setInfo != null)
            return Staff.Utility.Sorting(setInfo.sortType, lsb, rsb, true);
        return 0;
    }
	#endregion // Base


	#endregion // Methods
}
