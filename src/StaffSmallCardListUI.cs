/*
 * Lists staff as small cards in a wrapping scroll view, with an empty-state group, a title and a
 * shop button. Apply stores the source list, hooks the wrap callback and calls Refresh. Refresh
 * filters through onFilter and sorts with onSorting. It then sizes the wrap contents to the
 * filtered count and creates at most showItemCount cards. As the view scrolls, UpdateScrollview
 * rebinds a recycled card to the filtered item at its real index, so lstFilters must match the
 * last Refresh. Selection helpers walk the card objects the scroll view currently holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class StaffSmallCardListUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs unit_Strings;
    [SerializeField]
    private Unit.ScrollViewUI unit_ScrollView;
    [SerializeField]
    private GameObject go_NullGroup;
    [SerializeField]
    private UILabelGx label_Title;
    [SerializeField]
    private UILabelGx label_NullText;
    [SerializeField]
    private UIButtonGx button_MoveShop;

    /// <summary>
    /// This is the number of card objects created up front; the wrap view recycles them for all
    /// other indices. With the default 0, Refresh creates no cards.
    /// </summary>
    [SerializeField]
    private int showItemCount = 0;
    public Action<int> onClickCard;
    public Action<StaffBase> onClickBase;
    public Action<StaffCardUI> onWrapUpdate;
    public Action onWrapUpdatex;
    public Filtering<StaffBase> onFilter;
    public Comparison<StaffBase>  onSorting;
    private List<StaffBase> lstStaffs;
    private List<StaffBase> lstFilters;

    public BetterList<GameObject> lstCardUIs
    {
        get { return (null != unit_ScrollView) ? unit_ScrollView.list : null; }
    }

    /// <summary>
    /// When true, cards flagged as roster registered show the roster icon.
    /// </summary>
    public bool isRosterResistedActive { get; private set; }

    public override void Init()
    {
        base.Init();

        // 名前静的
        UIUtil.SetLabel(button_MoveShop.gameObject, "Label_Name", 925257);
    }

    public void Apply(List<StaffBase> lstStaffs, bool isRosterResistedActive = false)
    {
        this.lstStaffs = lstStaffs;

        if (null != unit_ScrollView)
        {
            unit_ScrollView.Init();
            unit_ScrollView.onWrapUpdate = UpdateScrollview;
        }

        this.isRosterResistedActive = isRosterResistedActive;

        // A null list shows the empty group here; Refresh decides the empty state for an empty or
        // fully filtered list.
        SetActiveEmptyGroup((lstStaffs == null || lstStaffs.Count < 0) ? true : false);
        Refresh();
    }

    public void OnClickCard(int uID)
    {
        if (null != onClickCard)
            onClickCard(uID);
    }

    public void OnClickBase(StaffBase stBase)
    {
        if (null != onClickBase)
            onClickBase(stBase);
    }

    public void OnClickMoveShop()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        ShopPopUp.Open(0, 0);
    }

    public void Refresh()
    {
        if (null == unit_ScrollView)
            return;

        // Old cards are removed before the null check, so a null source leaves the view empty.
        unit_ScrollView.RemoveAll();

        if (null == lstStaffs)
            return;

        // Without onFilter every staff passes.
        lstFilters = Manage.Utility.Filter<StaffBase>(lstStaffs, Filtering);
        if (null == lstFilters || lstFilters.Count <= 0)
        {
            SetActiveEmptyGroup(true);
            return;
        }
        SetActiveEmptyGroup(false);

        // Without onSorting every pair compares as 0, and List.Sort is not stable, so the input
        // order is not guaranteed to survive.
        lstFilters.Sort(Sorting);

        unit_ScrollView.wrapContents.hideInactive = false;
        // The wrap contents get the full filtered count while only maxRange cards exist. For
        // example, 50 filtered staff with showItemCount 10 gives 10 cards, which UpdateScrollview
        // rebinds as indices 0 to 49 scroll past.
        unit_ScrollView.SetWrapContents(lstFilters.Count);

        int maxRange = Mathf.Min(showItemCount, lstFilters.Count);
        for (int i = 0; i < maxRange; ++i)
        {
            if (lstFilters.Count <= i)
                break;

            StaffSmallCardUI cardUI = unit_ScrollView.AddItem<StaffSmallCardUI>();

            if (null != cardUI)
            {
                cardUI.Init();
                cardUI.Apply(lstFilters[i]);
                // The index is padded to four digits, so 7 becomes "0007", and card names sort in
                // the same order as their indices.
                cardUI.transform.name = string.Format("{0:D4}", i);
                cardUI.onClickUniqueID = OnClickCard;
                cardUI.onClickStaffBase = OnClickBase;
                cardUI.SetActiveRosterIcon((isRosterResistedActive && cardUI.isRosterResisted) ? true : false);
            }
        }

        // After all cards exist, the layout is rebuilt and the scroll position is reset, and only
        // then is ordering by scroll movement applied.
        unit_ScrollView.Reposition();
        unit_ScrollView.ResetPosition();
        unit_ScrollView.SortBasedOnScrollMovement();
    }

    public void ClearScrollView()
    {
        if (null == unit_ScrollView)
            return;

        unit_ScrollView.RemoveAll();
        unit_ScrollView.Clear();
    }

    private void UpdateScrollview(GameObject go, int wrapIndex, int realIndex)
    {
        // A realIndex past the filtered range leaves the recycled card showing its previous data.
        if (null == lstFilters || lstFilters.Count < 0)
            return;

        if (realIndex < lstFilters.Count)
        {
            StaffSmallCardUI cardUI = unit_ScrollView.FindItem<StaffSmallCardUI>(wrapIndex);

            if (null != cardUI)
            {
                cardUI.Init();
                cardUI.Apply(lstFilters[realIndex]);
                cardUI.transform.name = string.Format("{0:D4}", realIndex);
                cardUI.onClickUniqueID = OnClickCard;
                cardUI.onClickStaffBase = OnClickBase;
                cardUI.SetActiveRosterIcon((isRosterResistedActive && cardUI.isRosterResisted) ? true : false);
            }

            // onWrapUpdate is called even when FindItem returned null, so handlers can receive
            // null.
            if (null != onWrapUpdate)
                onWrapUpdate(cardUI);
        }
    }

    private void SetActiveEmptyGroup(bool bActive)
    {
        if (null != go_NullGroup)
        {
            UIUtil.SetActive(go_NullGroup, bActive);
        }
        if (null != unit_ScrollView)
        {
            UIUtil.SetActive(unit_ScrollView, !bActive);
        }
    }

    private bool Filtering(StaffBase staffBase)
    {
        if (onFilter != null)
            return onFilter(staffBase);

        return true;
    }

    private int Sorting(StaffBase lsb, StaffBase rsb)
    {
        if (onSorting != null)
            return onSorting(lsb, rsb);

        return 0;
    }

    public void SetTitle(int titleNO)
    {
        SetTitle(Utility.GetString(titleNO));
    }

    public void SetTitle(string title)
    {
        UIUtil.SetLabel(label_Title, title);
    }

    public void SetNullText(int nullTextNO)
    {
        SetNullText(Utility.GetString(nullTextNO));
    }

    public void SetNullText(string nullText)
    {
        UIUtil.SetLabel(label_NullText, nullText);
    }

    public void SetActive_MoveShopButton(bool bActive)
    {
        if (null != button_MoveShop)
            UIUtil.SetActive(button_MoveShop, bActive);
    }

    public void ResetCardSelect()
    {
        // Only the card objects currently in the scroll view are visited, by wrap index.
        for (int i = 0; i < unit_ScrollView.Count; i++)
        {
            StaffSmallCardUI cardUI = unit_ScrollView.FindItem<StaffSmallCardUI>(i);

            if (null != cardUI)
            {
                cardUI.SetSelected(false, StaffCard.SelectType.Dest);
            }
        }
    }

    public void SetCardSelect(int uID, bool bSelect, StaffCard.SelectType type = StaffCard.SelectType.Dest)
    {
        for (int i = 0; i < unit_ScrollView.Count; i++)
        {
            StaffSmallCardUI cardUI = unit_ScrollView.FindItem<StaffSmallCardUI>(i);

            // Every card with a matching uniqueID is updated, not just the first one found.
            if (null != cardUI && cardUI.uniqueID == uID)
            {
                cardUI.SetSelected(bSelect, type);
            }
        }
    }

    public void SetCardSelect(List<StaffBase> lstBase, bool bSelect, StaffCard.SelectType type = StaffCard.SelectType.Dest)
    {
        // All selections are cleared first, so the given list replaces the selection rather than
        // adding to it; with bSelect false the end result is no selection. Each entry rescans
        // every card.
        ResetCardSelect();

        for (int i = 0; i < lstBase.Count; i++)
        {
            SetCardSelect(lstBase[i].uniqueID, bSelect, type);
        }
    }
}
