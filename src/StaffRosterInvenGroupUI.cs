/*
 * Shows the inventory staff list as pooled cards in a scrolling grid, filtered and sorted by the
 * types kept in StaffRosterSetInfo. Apply stores setInfo and the full staff list. Refresh then
 * returns the old cards to the pool, filters and sorts the list, builds one card per staff, and
 * scrolls toward the selected card. SetSelected afterwards marks each card as source or
 * destination. Initialize must run first because it builds the pool. NullGroupUI replaces the list
 * when nothing passes the filter.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaffRosterInvenGroupUI : UIBase
{
    /// <summary>
    /// Placeholder shown in place of the list. Its SetActive toggles only goRoot, whatever type is
    /// passed.
    /// </summary>
    [System.Serializable]
    public class NullGroupUI
    {
        public enum UIType
        {
            Null,
            Filter
        }

        public GameObject goRoot;
        public UIButton button_MoveAuction;
        public UIButton button_MoveShop;
        public UILabel label_NullDesc;

        public void Init()
        {
            SetStaticUI();
        }

        public void SetActive(bool bActive, UIType type = UIType.Null)
        {
            UIUtil.SetActive(goRoot, bActive);
        }

        void SetStaticUI()
        {
            // The description text and shop button are static, so they are set once in Init.
            UIUtil.SetLabel(label_NullDesc, 925300);
            UIUtil.SetButton(button_MoveShop, true, 925257);
        }
    }

    public System.Action<int> onClickCard;
    public System.Action<int> onPressCard;
    public dgOnUIEvent onPlayerChangeEvent;
    public dgOnUIEvent onPositionChangeEvent;
    public System.Action onClickEquipCard;
    public dgOnUIEvent onMoveAuction;
    public dgOnUIEvent onMoveShop;

    [SerializeField] UIScrollView uiScrollView;
    [SerializeField] UIGrid uiGrid;
    [SerializeField] NullGroupUI uiNullGroup;

    GameObjectPool goPool;

    [SerializeField]
    StaffRosterCardItem cardPrefab;

    public List<StaffRosterCardItem> cards { get; private set; }

    public override void Init()
    {
        base.Init();
        Initialize();
    }

    public bool Initialize()
    {
        // Without a prefab, no pool is built and Initialize returns false.
        if (null == cardPrefab)
        {
            Debug.LogError("[TeamManage] InvenGroupUI : CardUI ( null )");
            return false;
        }

        // Cards come from this pool, parented under the grid by AddChild and taken back from it by
        // Remove.
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(cardPrefab)), 11, 11);

        uiNullGroup.Init();
        return true;
    }

    public void FindUIs()
    {
        uiScrollView = GameObjectUtil.FindChildComponentByName<UIScrollView>(transform, "ScrollView");
        uiGrid = GameObjectUtil.FindChildComponentByName<UIGrid>(transform, "Grid");
    }

    public void ClearPool()
    {
        // The grid is repositioned only when Remove reports it removed children. The cards list is
        // cleared either way.
        if (true == goPool.Remove(uiGrid.gameObject))
            this.uiGrid.repositionNow = true;

        cards.Clear();
    }

    /// <summary>
    /// lstStaffs holds the full list given to Apply, and lstFilter holds the filtered, sorted
    /// subset that is actually shown.
    /// </summary>
    public List<StaffBase> lstStaffs = null;
    public List<StaffBase> lstFilter = null;
    StaffRosterSetInfo setInfo;

    public void Apply(StaffRosterSetInfo setInfo, List<StaffBase> pList)
    {
        // The cards list is created lazily here, and ClearPool and SetSelected use it, so Apply
        // has to precede Refresh, Adjust and SetSelected.
        if (cards == null)
        {
            cards = new List<StaffRosterCardItem>();
        }

        this.setInfo = setInfo;
        lstStaffs = pList;

        Refresh();
        SetSelected(setInfo);
    }

    public void Refresh()
    {
        ClearPool();

        // Filtering decides which staff stay. A null result shows the placeholder and returns
        // without building cards.
        lstFilter = Manage.Utility.Filter(lstStaffs, Filtering);

        if (null == lstFilter)
        {
            uiNullGroup.SetActive(true, NullGroupUI.UIType.Null);
            return;
        }

        // The list is sorted in place with Sorting, so card order follows setInfo.sortType.
        lstFilter.Sort(Sorting);

        // An empty result hides the scroll view as well as showing the placeholder.
        if (lstFilter.Count <= 0)
        {
            UIUtil.SetActive(uiScrollView, false);
            uiNullGroup.SetActive(true, NullGroupUI.UIType.Null);
            return;
        }

        UIUtil.SetActive(uiScrollView, true);
        uiNullGroup.SetActive(false, NullGroupUI.UIType.Null);

        StaffRosterCardItem validItem = null;

        foreach (StaffBase sb in lstFilter)
        {
            GameObject go = goPool.AddChild(uiGrid.gameObject);

            if (null != go)
            {
                StaffRosterCardItem item = go.GetComponent<StaffRosterCardItem>();

                // Handlers are assigned before Apply so that the card's setters can pass them on
                // to its inner card.
                if (null != item)
                {
                    item.Init();
                    item.onClickCard = onClickCard;
                    item.onClickEquipCard = onClickEquipCard;
                    item.onPressCard = onPressCard;
                    item.Apply(sb, setInfo);

                    cards.Add(item);

                   
                    // If more than one card matches, the last match is the one scrolled to.
                    if (CheckSelected(setInfo,item))
                    {
                        validItem = item;
                    }
                }
            }

            uiGrid.Reposition();
        }

        // The scroll view is reset to its start before any offset for the selected card is
        // applied.
        uiScrollView.ResetPosition();

        if (null != validItem)
        {
            // The view shifts only when the card lies beyond one panel width. For example, with
            // panel width 600, card x 800 and cell width 200, adjustX = 600 - (800 + 200 + 300) =
            // -700. The view then moves 700 left, and clipOffset.x becomes 700 so the clip region
            // follows the move.
            if (uiScrollView.panel.width < validItem.transform.localPosition.x)
            {
                float adjustX = uiScrollView.panel.width - (validItem.transform.localPosition.x + uiGrid.cellWidth + uiScrollView.panel.width * 0.5f);
                uiScrollView.transform.localPosition = new Vector3(adjustX, uiScrollView.transform.localPosition.y, uiScrollView.transform.localPosition.z);
                uiScrollView.panel.clipOffset = new Vector2(-adjustX, uiScrollView.panel.clipOffset.y);
            }
        }
    }

    public void SetSelected(StaffRosterSetInfo setInfo)
    {
        foreach (StaffRosterCardItem item in cards)
        {
            if (null != item)
            {
                // The card holding the source staff is marked Src and carries whether the
                // destination is valid; every other card is marked Dest with both flags false.
                if(null !=setInfo.srcStaff && item.uniqueID == setInfo.srcStaff.uID)
                {
                    item.SetSelected(CheckSelected(setInfo, item), StaffCard.SelectType.Src, true, setInfo.destStaff.isValid);
                }
                else
                {
                    item.SetSelected(CheckSelected(setInfo, item), StaffCard.SelectType.Dest, false, false);
                }
            }
        }
    }

    bool CheckSelected(StaffRosterSetInfo setInfo, StaffRosterCardItem item)
    {
        // With an inventory destination, the card matching the destination uID is selected.
        // Otherwise the source uID is used: for a lineup destination with source card 42, only
        // card 42 counts as selected.
        if (setInfo.destStaff.selType == TeamManage.Roster.SelectCardType.Inven)
            return setInfo.destStaff.uID == item.staffBase.uniqueID;
        else
            return setInfo.srcStaff.uID == item.staffBase.uniqueID;
    }

    public void Adjust(StaffRosterSetInfo setInfo)
    {
        // Refresh uses the setInfo stored by Apply, while the selection marks use the one passed
        // here.
        Refresh();
        SetSelected(setInfo);
    }

    bool Filtering(StaffBase staffBase)
    {
        // With no setInfo, every staff is filtered out and Sorting returns 0, which leaves the
        // order unchanged.
        if (setInfo != null)
        {
            return Staff.Utility.Filtering(setInfo.filterType, staffBase);
        }

        return false;
    }

    int Sorting(StaffBase lsb, StaffBase rsb)
    {
        if(setInfo !=null)
        {
            return Staff.Utility.Sorting(setInfo.sortType, lsb, rsb);
        }

        return 0;
    }
}
