/*
 * Material picker for the limit-break screen, built on a small card list with filter and sort
 * boxes. Init connects the card list to this component's callbacks: filtering and sorting read the
 * current filter and sort type from setInfo, and each wrapped card is marked selected by comparing
 * uniqueIDs with setInfo.selMaterialBases. A filter or sort choice is written into setInfo and,
 * when it changes, Apply rebuilds the list, which also closes both boxes. Card clicks and cancel
 * are passed to the owner through delegates.
 */
using UnityEngine;

public class PlayerLimitBreakMaterialListUI : UIBase
{
    //-------------------------------------------------------------------------------------------
    // variable block

    #region = inspector/private variable =
    [SerializeField]
    PlayerSmallCardListUI uiSmallCardList;

    public PlayerInvenFilterBoxUI uiFilterBox;

    public PlayerInvenSortBoxUI uiSortBox;

    [SerializeField]
    UILabel label_Cancel;

    [SerializeField]
    UILabel label_Ok;

    [SerializeField]
    UIButton bt_Select;
    #endregion

    #region = public/protected variable =
    /// <summary>
    /// Null when no card list is assigned, so callers must check before looping.
    /// </summary>
    public BetterList<GameObject> lstCardUIs
    {
        get
        {
            return (null != uiSmallCardList) ? uiSmallCardList.lstCardUIs : null;
        }
    }

    /// <summary>
    /// Set only by Apply; the filter, sort and selection callbacks do nothing useful before the
    /// first Apply.
    /// </summary>
    public TeamManage.Limit.SetInfo setInfo { get; private set; }
    #endregion

    #region = event/delegate variable =
    public System.Action<int> onStaffSelect;
    public System.Action<PlayerBase> onClickCard;

    public System.Action onClickCancel;

    public System.Action<Card.FilterType> onFilterType;
    public System.Action<Card.SortType> onSortType;
    #endregion

    //-------------------------------------------------------------------------------------------
    // method block

    #region = Unity & initialize method part =

    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != uiSmallCardList)
        {
            uiSmallCardList.Init();
            uiSmallCardList.SetNullText(925721);
            uiSmallCardList.onFilter = OnFiltering;
            uiSmallCardList.onClickBase = OnClickCard;
            // Each card given back by the list's wrap update is re-marked, so selection marks stay
            // correct as cards are reused.
            uiSmallCardList.onWrapUpdate = SetSelected;
            uiSmallCardList.onSorting = OnSorting;
        }

        if (null != uiFilterBox)
        {
            uiFilterBox.Init();
            uiFilterBox.onFilterType = OnPlayerFilter;
            uiFilterBox.onCloseEvent = OnCloseBox;
        }

        if (null != uiSortBox)
        {
            uiSortBox.Init();
            uiSortBox.onSortType = OnPlayerSort;
            uiSortBox.onCloseEvent = OnCloseBox;
        }

        SetStaticUI();
    }

    /// <summary>
    /// Apply this instance.
    /// </summary>
    public void Apply(TeamManage.Limit.SetInfo _setInfo)
    {
        // Holds the same object the scene owns, so filter and sort changes made here are also seen
        // by the scene.
        setInfo = _setInfo;
        // list
        ApplyList();

        //@note Set Label
        SetLabel();
    }

    /// <summary>
    /// Applies the list.
    /// </summary>
    void ApplyList()
    {
        // With a target chosen the list shows materials, otherwise targets; the second argument
        // differs between the two cases.
        if (setInfo.isTarget)
        {
            uiSmallCardList.Apply(setInfo.lstMaterial, false);
        }
        else
        {
            uiSmallCardList.Apply(setInfo.lstTartget, true);
        }

        SetSelected();
        // Closes both boxes after every rebuild, including rebuilds triggered by a filter or sort
        // choice.
        OnCloseBox();
    }

    /// <summary>
    /// Resets the filter.
    /// </summary>
    public void ResetFilter()
    {
        // Only resets the values in setInfo; the list is not rebuilt until Apply is called.
        if (setInfo != null)
        {
            setInfo.SetFilterType(Card.FilterType.All);
            setInfo.SetSortType(Card.SortType.HighOverall);
        }
    }

    /// <summary>
    /// Sets the selected.
    /// </summary>
    public void SetSelected(PlayerCardUI item)
    {
        if (null != item)
        {
            item.SetSelected(IsEqurlsByWrapCard(item.playerBase), Card.SelectType.Src);
        }
    }

    /// <summary>
    /// Sets the selected.
    /// </summary>
    public void SetSelected()
    {   // Set Status
        // Marks every card currently held by the list, unlike the overload above, which handles
        // one wrapped card.
        if (lstCardUIs != null && 0 < lstCardUIs.size)
        {
            foreach (GameObject obj in lstCardUIs)
            {
                var item = obj.GetComponent<PlayerCardUI>();

                if (null != item)
                {
                    item.SetSelected(IsEqurlsByWrapCard(item.playerBase), Card.SelectType.Src);
                }
            }
        }
    }

    bool IsEqurlsByWrapCard(PlayerBase pBase)
    {
        if (pBase != null)
        {
            // Matches by uniqueID, so a different PlayerBase instance for the same card still
            // counts as selected.
            foreach (PlayerBase card in setInfo.selMaterialBases)
            {
                if (card.uniqueID == pBase.uniqueID)
                    return true;
            }
        }
        // A null player is never counted as selected.
        return false;
    }
    #endregion    

    #region = util method part =
    void SetStaticUI()
    {
        // Sets a fixed literal text on the child named LabelGx_EmptyMaterialDesc instead of a text
        // ID.
        UIUtil.SetLabel(transform, "LabelGx_EmptyMaterialDesc", "재료 카드가 없습니다.");
    }

    void OnClickCard(PlayerBase pBase)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickCard)
        {
            onClickCard(pBase);
        }
    }
    #endregion

    #region = UI events method part =
    /// <summary>
    /// Raises the click filter box open event.
    /// </summary>
    public void OnClickFilterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (setInfo != null && null != uiFilterBox)
        {
            // Opens the filter box with the current filter already chosen.
            uiFilterBox.Apply(setInfo.filterType);
        }
    }

    /// <summary>
    /// Raises the click sort box open event.
    /// </summary>
    public void OnClickSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (setInfo != null && null != uiSortBox)
        {
            // Opens the sort box with the current sort order already chosen.
            uiSortBox.Apply(setInfo.sortType);
        }
    }

    /// <summary>
    /// Raises the close box event.
    /// </summary>
    public void OnCloseBox()
    {
        // Used both as the boxes' close callback and after each list rebuild.
        UIUtil.SetActive(uiFilterBox, false);
        UIUtil.SetActive(uiSortBox, false);
    }

    /// <summary>
    /// 직원 필터
    /// </summary>
    public void OnPlayerFilter(Card.FilterType type)
    {
        if (setInfo == null)
        {
            return;
        }

        // Rebuilds only when SetFilterType returns true; otherwise the list and the open box stay
        // as they are.
        if (setInfo.SetFilterType(type))
        {
            Apply(setInfo);
        }
    }

    /// <summary>
    /// 직원 정렬
    /// </summary>
    public void OnPlayerSort(Card.SortType type)
    {
        if (setInfo == null)
        {
            return;
        }

        // Same rule as filtering: a rebuild only when SetSortType returns true.
        if (setInfo.SetSortType(type))
        {
            Apply(setInfo);
        }
    }

    bool OnFiltering(PlayerBase stBase)
    {
        if (setInfo != null)
        {
            // With no setInfo every card is filtered out.
            return Card.Sort.Filtering(setInfo.filterType, stBase);    
        }

        return false;
    }

    int OnSorting(PlayerBase lsb, PlayerBase rsb)
    {
        if (setInfo != null)
        {
            // With no setInfo every pair compares as equal, so the order is left to the list.
            return Card.Sort.Sorting(setInfo.sortType, lsb, rsb, true);    
        }

        return 0;
    }

    void SetLabel()
    {
        UIUtil.SetLabel(label_Cancel, 925581);
        UIUtil.SetLabel(label_Ok, 925582);
    }

    /// <summary>
    /// Enables or disables the select button without hiding it.
    /// </summary>
    public void SetBtActive(bool isActive)
    {
        UIUtil.SetButtonEnable(bt_Select, isActive);
    }

    /// <summary>
    /// Raises the click cancel event.
    /// </summary>
    public void OnClickCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (null != onClickCancel)
        {
            onClickCancel();
        }
    }
    #endregion    
}
