/*
 * Builds the staff detail panel: the front and back card, base info with exp, either the
 * head-staff skill or the other-staff effect, a lock indicator, a switch button and a player list
 * that can be filtered by position and sorted. The nested serializable classes group
 * inspector-assigned widgets and pass the staff on to their own sub-views. Init must run before
 * Apply because it creates the card views, the item pool and the sort and filter wiring. The full
 * Apply stores the staff, player list and roster number. Sort and filter callbacks then rebuild
 * the visible list from that stored list and keep the last choices in fields.
 */
using Staff;
using System;
using System.Collections.Generic;
using TeamManage.Roster;
using Unit;

using UnityEngine;

public class StaffDetailInfoUI : UIBase
{
    [Serializable]
    public class CardInfoUI
    {
        public GameObject goRoot_Front;
        public StaffFrontCardUI prefab_Front;

        public GameObject goRoot_Back;
        public StaffBackCardUI prefab_Back;

        StaffFrontCardUI uiFront;
        StaffBackCardUI uiBack;
        /// <summary>
        /// Each card view is created from its prefab under its root only once, and later calls keep
        /// the existing instance. Apply and Refresh_Lock skip a side that was never created.
        /// </summary>
        public void Init()
        {
            if (null == uiFront)
                uiFront = UIUtil.GetPrefab<StaffFrontCardUI>(goRoot_Front, prefab_Front);
            if (null == uiBack)
                uiBack = UIUtil.GetPrefab<StaffBackCardUI>(goRoot_Back, prefab_Back);
        }

        public void Apply(StaffBase sBase)
        {
            if (null != uiFront)
                uiFront.Apply(sBase);
            if (null != uiBack)
                uiBack.Apply(sBase);
        }

        public void Refresh_Lock(StaffBase sBase)
        {
            if (null != uiFront)
                uiFront.SetLockIcon(sBase);
            if (null != uiBack)
                uiBack.SetLockIcon(sBase);
        }
    }

    [Serializable]
    public class BaseInfoUI
    {
        public StaffBaseUI uiStaffBase;
        public UILabel label_Exp;
        public UIProgressBar progressBar_Exp;

        /// <summary>
        /// Returns before touching any widget when the staff or its exp data is missing, so
        /// whatever was shown before stays on screen.
        /// </summary>
        public void Apply(StaffBase sBase)
        {
            if (sBase == null) return;
            if (sBase.exp == null) return;

            SetStaffBase(sBase);
            SetExp(sBase);
        }

        void SetExp(StaffBase sBase)
        {
            // Text 929612 receives current exp, max exp and the percent with at most two decimals
            // and no trailing zeros, e.g. 45.5 shows as "45.5", 50 as "50" and 33.333 as "33.33".
            // The bar is filled from expRate.
            UIUtil.SetLabel(label_Exp, Manage.Utility.GetStringFormat(929612, sBase.exp.current, sBase.exp.max, string.Format("{0:0.##}", sBase.exp.expPercent)));
            UIUtil.SetProgressBar(progressBar_Exp, sBase.exp.expRate);
        }

        void SetStaffBase(StaffBase sBase)
        {
            if (null != uiStaffBase)
                uiStaffBase.Apply(sBase);
        }
    }

    /// <summary>
    /// Placeholder that SetList shows only when the filtered player list has no entries; its
    /// buttons lead to the auction and the shop.
    /// </summary>
    [Serializable]
    public class EmptyGroup
    {
        public GameObject root;
        public UILabel label_emptyDesc;
        public UIButton btn_MoveAuction;
        public UIButton btn_MoveShop;

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        public void StaticUIs()
        {
            UIUtil.SetLabel(label_emptyDesc, 925255);
            UIUtil.SetButton(btn_MoveAuction, true, 925256);
            UIUtil.SetButton(btn_MoveShop, true, 925257);
        }
    }

    /// <summary>
    /// Wraps the roster sort box and relays its choice, with a force flag, to onSortEvent, which
    /// the panel points at its own OnSort.
    /// </summary>
    [Serializable]
    public class SortFilterGroupUI
    {
        public Action<PlayerSortType, bool> onSortEvent;
        public RosterInvenSortBoxUI uiSortBox;

        public void Init()
        {
            if (null != uiSortBox)
            {
                uiSortBox.Init();
                uiSortBox.onClickSort = OnSort;
            }
        }

        public void Apply(PlayerSortType sortType)
        {
            uiSortBox.Apply(sortType);
        }

        void OnSort(PlayerSortType sortType, bool force = true)
        {
            if (null != onSortEvent)
                onSortEvent(sortType, force);
        }

        public void OnClose()
        {
            if (null != uiSortBox)
                uiSortBox.CloseSortUI();
        }

        public void Clear()
        {
            if (null != uiSortBox)
                uiSortBox.Clear();
        }
    }

    [SerializeField]
    StringUIs stringUIs;
    [SerializeField]
    CardInfoUI uiCard;
    [SerializeField]
    BaseInfoUI uiBaseInfo;
    [SerializeField]
    HeadStaffSkillUI uiHeadStaffSkill;
    [SerializeField]
    OtherStaffEffectUI uiOtherStaffEffect;
    [SerializeField]
    UISprite sprite_Lock;
    [SerializeField]
    UISprite sprite_LcokIcon;
    [SerializeField]
    UIScrollView sv;
    [SerializeField]
    UIGrid grid;
    [SerializeField]
    GameObjectPool goPool;
    [SerializeField]
    GameObject goPrefab;
    [SerializeField]
    EmptyGroup emptyGroup;

    StaffBase staff;
    /// <summary>
    /// Full player list from the last full Apply; every filter starts from it. Under the Usable
    /// filter the visible list is this same object, so sorting reorders it in place.
    /// </summary>
    List<PlayerBase> lst;
    /// <summary>
    /// The last sort and filter are kept across Apply calls, so a newly shown staff opens with the
    /// previous choices.
    /// </summary>
    PlayerSortType sort = PlayerSortType.OldPlayer;

    PositionFilterType filter = PositionFilterType.Usable;

    public Action<int, byte> onClickLock;
    public Action<int> onClickSwitch;

    public StaffSwitchBoxUI uiStaffSwitch { get; private set; }
    [SerializeField]
    UIButton btn_Switch;
    [SerializeField]
    SortFilterGroupUI uiSortGroup;
    [SerializeField]
    PositionFilterBoxUI uiPosFilterBox;

    /// <summary>
    /// Set only by the full Apply and later passed to the switch box.
    /// </summary>
    int rosterNum;

    public override void Init()
    {
        base.Init();

        StaticUIs();

        if (uiCard != null)
        {
            uiCard.Init();
        }

        if (null != uiHeadStaffSkill)
        {
            uiHeadStaffSkill.Init();
        }

        if (null != uiOtherStaffEffect)
        {
            uiOtherStaffEffect.Init();
        }

        // A pool is made on this object only when none was assigned in the inspector and a grid
        // exists to hold the list items.
        if (null == goPool && null != grid)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab);
        }

        if(null != uiSortGroup)
        {
            uiSortGroup.Init();
            // The sort box is wired and then closed at once so it starts hidden.
            uiSortGroup.onSortEvent = OnSort;
            uiSortGroup.OnClose();
        }

        if (null != uiPosFilterBox)
        {
            uiPosFilterBox.Init();

            uiPosFilterBox.CloseFiterUI();
            uiPosFilterBox.onClickFilter = OnFilter;
        }
    }

    public override void Clear()
    {
        base.Clear();
        uiSortGroup.Clear();
        uiPosFilterBox.Clear();
    }

    void ClearPool()
    {
        if (null == goPool && null != grid)
            return;

        // When the pool removes the grid's children, the grid is flagged to lay itself out again.
        if (goPool.Remove(grid.gameObject))
        {
            grid.repositionNow = true;
        }
    }

    void StaticUIs()
    {
        // Label slots 0 to 4 get fixed text ids here. Slot 5 holds the switch button text and is
        // filled by SetSwitchActive.
        StringUIs.SetLabel(stringUIs, 0, 929601);
        StringUIs.SetLabel(stringUIs, 1, 0);
        StringUIs.SetLabel(stringUIs, 2, 929602);
        StringUIs.SetLabel(stringUIs, 3, 929603);
        StringUIs.SetLabel(stringUIs, 4, 929604);

        emptyGroup.StaticUIs();
    }
    /// <summary>
    /// Texts are reset even when sBase is null; after that the staff, list and roster number are
    /// stored and every section is redrawn. The list is rebuilt through OnFilter with the
    /// remembered filter and sort, and both pop-up boxes are closed.
    /// </summary>
    public void Apply(StaffBase sBase, List<PlayerBase> lst, int rosterNum)
    {
        StaticUIs();

        if (sBase == null) return;

        staff = sBase;
        this.lst = lst;
        this.rosterNum = rosterNum;

        SetCard();
        SetStaffBaseInfoUI();
        SetHeadStaffSkill(rosterNum);
        SetOtherStaffEffect();
        SetActiveHeadSkill(StaffPosition.Head == staff.enum_position);
        SetSwitchActive();
        OnFilter(filter, false);
        uiSortGroup.OnClose();
        uiPosFilterBox.CloseFiterUI();
    }

    /// <summary>
    /// Redraws only the card, the head skill in compare mode, the other-staff effect with a fixed
    /// roster number of 1, and the switch button. Base info, lock widgets, the player list and the
    /// stored rosterNum keep their earlier values.
    /// </summary>
    public void Apply(StaffBase sBase, int rosterNum)
    {
        if (sBase == null) return;

        staff = sBase;
        SetCard();
        SetHeadStaffSkillByCompare(rosterNum);
        SetOtherStaffEffect(1);
        SetActiveHeadSkill(StaffPosition.Head == staff.enum_position);
        SetSwitchActive();
    }

    /// <summary>
    /// The card lock icons read the stored staff, so a staff must have been applied first; isLock
    /// alone picks the sprite colours and icon.
    /// </summary>
    public void Refresh_Lock(bool isLock)
    {
        if (uiCard != null)
        {
            uiCard.Refresh_Lock(staff);
        }

        UIUtil.SetColor(sprite_Lock, isLock ? ContentsColorTBL.GetColor(20) : ContentsColorTBL.GetColor(10));
        UIUtil.SetColor(sprite_LcokIcon, isLock ? ContentsColorTBL.GetColor(7) : ContentsColorTBL.GetColor(9));
        UIUtil.SetSprite(sprite_LcokIcon, isLock ? "ICON_008" : "ICON_011");
    }

    void SetCard()
    {
        if (uiCard != null)
        {
            uiCard.Apply(staff);
        }
    }
    
    void SetStaffBaseInfoUI()
    {
        if (uiBaseInfo != null)
        {
            uiBaseInfo.Apply(staff);

            // The lock widgets are refreshed here only when the base-info group exists.
            Refresh_Lock(staff.isLock);
        }
    }

    void SetHeadStaffSkill(int rosterNum)
    {
        // Skipped when the staff has no skill data, leaving the head skill view as it was.
        if (null != uiHeadStaffSkill && staff.skill != null)
        {
            uiHeadStaffSkill.Apply(staff, rosterNum);
        }
    }

    void SetHeadStaffSkillByCompare(int rosterNum)
    {
        if (null != uiHeadStaffSkill && staff.skill != null)
        {
            uiHeadStaffSkill.ApplyByCompare(staff, rosterNum);
        }
    }

    void SetOtherStaffEffect()
    {
        if(null != uiOtherStaffEffect)
        {
            uiOtherStaffEffect.Apply(staff);
        }

    }

    void SetOtherStaffEffect(int rosterNo)
    {
        if (null != uiOtherStaffEffect)
        {
            uiOtherStaffEffect.Apply(staff, rosterNo);
        }

    }

    void SetList(List<PlayerBase> lst)
    {
        // Old items go back to the pool first. With a null list the grid is left empty and the
        // empty placeholder is not changed.
        ClearPool();

        if (null == lst)
            return;

        for (int i = 0; i < lst.Count; i++)
        {
            AddItem(lst[i]);
            if (null != grid)
            {
                grid.Reposition();
            }
        }

        if (null != sv)
        {
            sv.ResetPosition();
        }

        // For example, three players hide the placeholder and zero players show it.
        emptyGroup.SetActive(0 < lst.Count ? false : true);
    }

    void SetSwitchActive()
    {
        // Switch settings come from a table keyed by the staff's position and kind. The button is
        // shown when activeButton is positive, and label slot 5 receives the table's text id.
        StaffSwitchData switchData = StaffSwitchTBL.GetData(staff.enum_position, staff.kind);

        if (null != btn_Switch)
        {
            UIUtil.SetActive(btn_Switch, switchData.activeButton > 0 ? true : false);

            StringUIs.SetLabel(stringUIs, 5, switchData.stringNum);
        }
    }

    void AddItem(PlayerBase sBase)
    {
        // Each player gets a pooled child under the grid. A child without a SmallCardItem is added
        // but left blank.
        GameObject child = goPool.AddChild(grid.gameObject);
        if (null != child)
        {
            SmallCardItem item = child.GetComponent<SmallCardItem>();
            if (null != item)
            {
                item.Apply(sBase);
            }
        }
    }

    void SetActiveHeadSkill(bool isHead)
    {
        // Exactly one of the two sections is visible: a head staff shows the skill, any other
        // position shows the effect.
        UIUtil.SetActive(uiHeadStaffSkill, isHead);
        UIUtil.SetActive(uiOtherStaffEffect, !isHead);
    }

    public void OnClickRock()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Sends the requested new state, not the current one: 1 asks to lock an unlocked staff and
        // 0 asks to unlock a locked one. Nothing on screen changes here; the lock widgets are
        // updated only through Refresh_Lock.
        byte isLock = 1;
        if (staff.isLock)
            isLock = 0;

        if (null != onClickLock)
            onClickLock(staff.uniqueID, isLock);
    }

    /// <summary>
    /// The staff is handed over before moving to the target screen with its event id, and the
    /// detail box closes last; the enchant, transcendence and training buttons follow the same
    /// order with a scene reservation.
    /// </summary>
    public void OnClickGrowth()
    {
        Staff.App.Agent.Set(staff);

        AppMove.Action(EventCategory.Staff, 51);

        StaffDetailBoxUI.Close();
    }

    public void OnClickEnchant()
    {
        StaffUpgradeScene.Reservation(staff);

        AppMove.Action(EventCategory.Staff, 52);

        StaffDetailBoxUI.Close();
    }

    public void OnClickTranscendence()
    {
        StaffTranscentScene.Reservation(staff);

        AppMove.Action(EventCategory.Staff, 53);

        StaffDetailBoxUI.Close();
    }

    public void OnClickTraining()
    {
        StaffTrainingScene.Reservation(staff);

        AppMove.Action(EventCategory.Staff, 54);

        StaffDetailBoxUI.Close();
    }

    public void OnClickSwitchOpen()
    {        
        // Uses the roster number from the last full Apply; the switch box's choice comes back
        // through OnClickSwitch to onClickSwitch.
        uiStaffSwitch = StaffSwitchBoxUI.Open(staff, rosterNum);
        uiStaffSwitch.onClickSwitch = OnClickSwitch;
    }

    public void OnClickSwitch(int nUniqueID)
    {
        if (null != onClickSwitch)
            onClickSwitch(nUniqueID);
    }

    /// <summary>
    /// Unlike the growth-type buttons, the detail box is closed before moving.
    /// </summary>
    public void OnClickMoveAuction()
    {
        StaffDetailBoxUI.Close();
        AppMove.Action(210, AUCTION_PAGE.SOLD);
    }
    
    public void OnClickMoveShop()
    {
        StaffDetailBoxUI.Close();
        ShopPopUp.Open();
    }

    /// <summary>
    /// Batters or pitchers are picked from inList through the utility, Usable returns the stored
    /// list itself, and any other filter yields a new empty list. The chosen filter is remembered
    /// whatever the result.
    /// </summary>
    void GetTargetPlayerList(PositionFilterType filterType, List<PlayerBase> inList, out List<PlayerBase> lst)
    {
        lst = new List<PlayerBase>();

        switch (filterType)
        {
            case PositionFilterType.PosBatter:
                lst = Staff.App.Utility.GetPosBatter(inList);
                break;
            case PositionFilterType.PosPitcher:
                lst = Staff.App.Utility.GetPosPitcher(inList);
                break;
            case PositionFilterType.Usable:
                lst = this.lst;
                break;
            default:
                break;
        }

        filter = filterType;
    }

    public void OnClickOpenSortBox()
    {
        uiSortGroup.Apply(sort);
    }

    public void OnClickOpenFilterBox()
    {
        uiPosFilterBox.Apply(filter, FilterContents.All);
    }

    /// <summary>
    /// Rebuilds the list with the remembered filter and the new sort. Nothing happens until a full
    /// Apply has stored a list.
    /// </summary>
    void OnSort(PlayerSortType type, bool forced)
    {
        if (null != lst)
        {
            // This local shadows the field, so the stored list is reached only through this.lst.
            List<PlayerBase> lst = null;
            GetTargetPlayerList(filter, this.lst, out lst);
            SortPlayerList(type, ref lst);
            SetList(lst);
        }
    }

    /// <summary>
    /// Works like OnSort, but with a new filter and the remembered sort.
    /// </summary>
    void OnFilter(PositionFilterType filterType, bool forced)
    {
        if (null != lst)
        {
            List<PlayerBase> lst = null;
            GetTargetPlayerList(filterType, this.lst, out lst);
           
            SortPlayerList(sort, ref lst);
            SetList(lst);
        }
    }

    /// <summary>
    /// Sorts in place. Overall order comes from PlayerEnchantCardSort and age order from unique
    /// IDs; LowOverall and NewPlayer reverse those results. Any other type leaves the order
    /// unchanged but is still stored as the current sort.
    /// </summary>
    void SortPlayerList(PlayerSortType type, ref List<PlayerBase> lst)
    {
        switch (type)
        {
            case PlayerSortType.HighOverall:
                {
                    PlayerEnchantCardSort.Sort(ref lst);
                    break;
                }
            case PlayerSortType.LowOverall:
                {
                    PlayerEnchantCardSort.Sort(ref lst);
                    lst.Reverse();
                    break;
                }
            case PlayerSortType.OldPlayer:
                {
                    lst.Sort(Manage.Utility.CompareByUniqueID);
                    break;
                }
            case PlayerSortType.NewPlayer:
                {
                    lst.Sort(Manage.Utility.CompareByUniqueID);
                    lst.Reverse();
                    break;
                }
            default:
                {
                    break;
                }
        }

        sort = type;
    }
}
