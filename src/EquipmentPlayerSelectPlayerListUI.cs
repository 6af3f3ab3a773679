/*
 * Shows a scrollable, pooled list of player rows and applies the roster, position-filter and sort
 * choices held in a PlayerEquipManage.SetInfo to those rows. Apply rebuilds the list: it returns
 * earlier rows to the pool, sorts the given players, spawns one row per player into the grid, then
 * calls RefreshFilter and SetPlayerSelected. RefreshFilter first calls RefreshSort, which re-sorts
 * the players already on the rows, then shows or hides rows by main position. Clicks on rows,
 * filter items and the box-open buttons are not acted on here; they are passed on through public
 * delegates, so the owner can change SetInfo and call back in. Initialize has to run before Apply,
 * because the row pool is created there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentPlayerSelectPlayerListUI : UIBase
{
    public delegate void dgOnRosterFilter(TeamManage.Equip.RosterType type);
    public delegate void dgOnPositionFilter(TeamManage.Equip.PlayerFilterType type);
    public delegate void dgOnPlayerSort(TeamManage.Equip.PlayerSortType type);

    /// <summary>
    /// Receives the unique id of a clicked row's player. It is also raised by the automatic
    /// fallback selection when a filter hides the selected player.
    /// </summary>
    public dgOnUIEventArg1 onClickCard;
    public dgOnUIEvent onClickRosterFilterBox = null;
    public dgOnUIEvent onClickFilterBox = null;
    public dgOnUIEvent onClickSortBox = null;
    public dgOnRosterFilter onRosterFilter = null;
    public dgOnPositionFilter onPosFilter = null;
    public dgOnPlayerSort onPlayerSort = null;

    [SerializeField]
    private UILabel label_curRosterFilterName;
    [SerializeField]
    private UILabel label_curPositionFilterName;
    [SerializeField]
    private UILabel label_curSortName;
    [SerializeField]
    private PlayerEquipRosterFilterItemUI[] uiRosterFilterItems;
    /// <summary>
    /// These three boxes must be assigned before OnCloseBox or the Open…Box methods are called,
    /// because those methods dereference them directly.
    /// </summary>
    public EquipManagePlayerFilterBoxUI uiPlayerFilterBox;
    public EquipManagePlayerSortBoxUI uiPlayerSortBox;
    public EquipManageRosterFilterBoxUI uiRosterFilterBox;
    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private UIBase goPrefab;
    private GameObjectPool goPool;

    /// <summary>
    /// Rows spawned by the last Apply, in grid order. The list is null until ClearPool first runs,
    /// so readers check for null first.
    /// </summary>
    public List<PlayerSelectPlayerInfoItemUI> playerInfoItems
    {
        get;
        private set;
    }

    public TeamManage.PlayerSetInfo playerSetInfo;

    private CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

    /// <summary>
    /// Initialize runs before SetStaticUI, so the pool and the filter wiring exist before any data
    /// is applied.
    /// </summary>
    public override void Init()
    {
        base.Init();
        Initialize();
        SetStaticUI();
    }

    /// <summary>
    /// Returns false without creating the pool when no prefab is set. Init ignores the return
    /// value.
    /// </summary>
    public bool Initialize()
    {
        if (null == goPrefab)
        {
            Debug.LogError("[TeamManage] InvenGroupUI : CardUI ( null )");
            return false;
        }

        // Builds the row pool on this object from the prefab. Apply and ClearPool take rows from
        // this pool and give them back to it.
        goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(goPrefab)), 11, 11);

        if (uiRosterFilterItems != null && 0 < uiRosterFilterItems.Length)
        {
            for (int i = 0; i < uiRosterFilterItems.Length; i++)
            {
                uiRosterFilterItems[i].onClickFilter = OnRosterFilter;
            }
        }

        // Each roster filter item is initialized and its click routed to OnRosterFilter, which
        // only forwards the choice to onRosterFilter.
        if (uiRosterFilterItems != null && 0 < uiRosterFilterItems.Length)
        {
            for (int i = 0; i < uiRosterFilterItems.Length; i++)
            {
                uiRosterFilterItems[i].Init();
                uiRosterFilterItems[i].onClickFilter = OnRosterFilter;
            }
        }

        // The roster box, position box and sort box report choices through OnRosterFilter,
        // OnPosFilter and OnPlayerSort. Each of these raises the matching public delegate and does
        // nothing more.
        if (null != uiRosterFilterBox)
        {
            uiRosterFilterBox.Init();
            uiRosterFilterBox.onClickFilter = OnRosterFilter;
        }

        if (null != uiPlayerFilterBox)
        {
            uiPlayerFilterBox.Init();
            uiPlayerFilterBox.onClickPlayerFilter = OnPosFilter;
        }

        if (null != uiPlayerSortBox)
        {
            uiPlayerSortBox.Init();
            uiPlayerSortBox.onClickPlayerSort = OnPlayerSort;
        }

        return true;
    }

    void SetStaticUI()
    {
        // Fills the child label named "Label_PlayerListDesc" with the text for a fixed string id.
        // This happens once, from Init.
        UIUtil.SetLabel(transform, "Label_PlayerListDesc", 929138);
    }

    /// <summary>
    /// Returns every pooled child of the grid. A grid reposition is flagged only when Remove
    /// reports that something was removed. The row list is then created or emptied, so row indexes
    /// start again from 0.
    /// </summary>
    void ClearPool()
    {
        if (goPool.Remove(uiGrid.gameObject))
            uiGrid.repositionNow = true;

        if (null == playerInfoItems)
            playerInfoItems = new List<PlayerSelectPlayerInfoItemUI>();
        playerInfoItems.Clear();
    }

    /// <summary>
    /// The caller's list is sorted in place by GetSortList, so its order changes after this call. A
    /// null list spawns no rows, but filter and selection state are still refreshed.
    /// </summary>
    public void Apply(PlayerEquipManage.SetInfo setInfo, List<PlayerBase> pList)
    {
        ClearPool();

        GetSortList(setInfo, ref pList);
        if (null != pList)
        {
            foreach (PlayerBase pb in pList)
            {
                // A row is skipped if the pool supplies none or the row lacks
                // PlayerSelectPlayerInfoItemUI. In that case playerInfoItems can be shorter than
                // pList.
                var go = goPool.AddChild(uiGrid.gameObject);
                if (null != go)
                {
                    var info = go.GetComponent<PlayerSelectPlayerInfoItemUI>();
                    if (null != info)
                    {
                        info.Init();
                        info.Apply(pb);
                        info.onClickUID = OnClickPlayer;
                        playerInfoItems.Add(info);
                    }
                }

                uiGrid.Reposition();
            }
            uiScrollView.ResetPosition();
        }
        // RefreshFilter sorts the rows again, updates the labels and applies the position filter.
        // SetPlayerSelected then highlights the row whose uniqueID equals selPlayerUID.
        RefreshFilter(setInfo);
        SetPlayerSelected(setInfo);
    }

    /// <summary>
    /// Re-sorts without respawning anything: it collects the players shown on the rows, sorts them,
    /// and writes them back to the rows by index. For example, rows showing [A,B,C] that sort to
    /// [C,A,B] end up showing C, A, B. Each row is then re-highlighted by comparing its uniqueID
    /// with selPlayerUID.
    /// </summary>
    public void RefreshSort(PlayerEquipManage.SetInfo setInfo)
    {
        // The labels and roster item states are updated even when no rows exist yet.
        SetCurrFilterSort(setInfo);
        if (null != playerInfoItems)
        {
            List<PlayerBase> pList = new List<PlayerBase>();
            foreach (var item in playerInfoItems)
            {
                if (null != item.playerBase)
                    pList.Add(item.playerBase);
            }
            GetSortList(setInfo, ref pList);

            for (int i = 0; i < pList.Count; ++i)
            {
                playerInfoItems[i].Apply(pList[i]);
                playerInfoItems[i].SetSelected(playerInfoItems[i].uniqueID == setInfo.selPlayerUID);
            }
        }
    }

    /// <summary>
    /// Runs from Apply and can be called directly when only the position filter changes. A filter
    /// type with no case here leaves row visibility as it was.
    /// </summary>
    public void RefreshFilter(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != playerInfoItems)
        {
            RefreshSort(setInfo);

            // Each position filter maps to one PlayerPosition, for example Pos1B to FB, Pos2B to
            // SB and Pos3B to TB.
            switch (setInfo.posFilterType)
            {
                case TeamManage.Equip.PlayerFilterType.PosDH: SetActiveByCards(setInfo, PlayerPosition.DH); break;
                case TeamManage.Equip.PlayerFilterType.PosC: SetActiveByCards(setInfo, PlayerPosition.C); break;
                case TeamManage.Equip.PlayerFilterType.Pos1B: SetActiveByCards(setInfo, PlayerPosition.FB); break;
                case TeamManage.Equip.PlayerFilterType.Pos2B: SetActiveByCards(setInfo, PlayerPosition.SB); break;
                case TeamManage.Equip.PlayerFilterType.Pos3B: SetActiveByCards(setInfo, PlayerPosition.TB); break;
                case TeamManage.Equip.PlayerFilterType.PosSS: SetActiveByCards(setInfo, PlayerPosition.SS); break;
                case TeamManage.Equip.PlayerFilterType.PosLF: SetActiveByCards(setInfo, PlayerPosition.LF); break;
                case TeamManage.Equip.PlayerFilterType.PosCF: SetActiveByCards(setInfo, PlayerPosition.CF); break;
                case TeamManage.Equip.PlayerFilterType.PosRF: SetActiveByCards(setInfo, PlayerPosition.RF); break;
                case TeamManage.Equip.PlayerFilterType.PosSP: SetActiveByCards(setInfo, PlayerPosition.SP); break;
                case TeamManage.Equip.PlayerFilterType.PosRP: SetActiveByCards(setInfo, PlayerPosition.RP); break;
                case TeamManage.Equip.PlayerFilterType.PosCP: SetActiveByCards(setInfo, PlayerPosition.CP); break;
                // PosAll shows every row that has a player and selects the first one through
                // OnClickPlayer unless the selected player is among the rows.
                case TeamManage.Equip.PlayerFilterType.PosAll:
                    {
                        bool findSelPlayer = false;
                        PlayerBase activePlayer = null;
                        foreach (var pbBase in playerInfoItems)
                        {
                            if (pbBase.playerBase != null)
                            {
                                pbBase.SetActive(true);
                                if (activePlayer == null) activePlayer = pbBase.playerBase;
                                // When setInfo.isSelPlayer is false, findSelPlayer stays false, so
                                // the first row's player is clicked in that case too.
                                if (setInfo.isSelPlayer && setInfo.selPlayer.uniqueID == pbBase.playerBase.uniqueID) findSelPlayer = true;
                            }
                            uiGrid.Reposition();
                        }

                        if (false == findSelPlayer && activePlayer != null)
                        {
                            OnClickPlayer(activePlayer.uniqueID);
                        }
                    }
                    break;

                default: break;
            }

            // Resets the scroll view position after rows have been shown or hidden.
            uiScrollView.ResetPosition();
        }
    }

    public void SetPlayerSelected(PlayerEquipManage.SetInfo setInfo)
    {
        if (null == playerInfoItems)
            return;
        foreach (var item in playerInfoItems)
        {
            item.SetSelected(item.uniqueID == setInfo.selPlayerUID);
        }
    }

    /// <summary>
    /// Shows only the rows whose player's main position equals type. Unlike PosAll, the fallback is
    /// worked out only when a player is selected, so with no selection nothing is clicked. Example:
    /// filter SS, rows [C-player, SS x, SS y], selected player is the C-player; that row is hidden,
    /// so x is clicked.
    /// </summary>
    void SetActiveByCards(PlayerEquipManage.SetInfo setInfo, PlayerPosition type)
    {
        bool findSelPlayer = false;
        PlayerBase activePlayer = null;

        foreach (var pbBase in playerInfoItems)
        {
            if (pbBase.playerBase != null)
            {
                pbBase.SetActive(pbBase.playerBase.mainPosition == type);

                if (setInfo.isSelPlayer)
                {
                    if (pbBase.isActive && activePlayer == null) activePlayer = pbBase.playerBase;

                    if (pbBase.isActive && setInfo.selPlayer.uniqueID == pbBase.playerBase.uniqueID)
                    {
                        findSelPlayer = true;
                    }
                }

                uiGrid.Reposition();
            }

        }

        if (false == findSelPlayer && null != activePlayer)
        {
            OnClickPlayer(activePlayer.uniqueID);
        }
    }

    /// <summary>
    /// None gives the players outside any roster, and RosterA or RosterB gives that roster's
    /// players. Any other value returns null.
    /// </summary>
    List<PlayerBase> GetFilterList(PlayerEquipManage.SetInfo setInfo)
    {
        switch (setInfo.rosterFilterType)
        {
            case TeamManage.Equip.RosterType.None: return cardMgr.GetNonRosterPlayers();
            case TeamManage.Equip.RosterType.RosterA:
            // The enum value itself, cast to int, is passed as the roster index.
            case TeamManage.Equip.RosterType.RosterB: return cardMgr.GetRosterPlayers((int)setInfo.rosterFilterType);
            default: break;
        }
        return null;
    }

    /// <summary>
    /// A null or empty list is left unchanged, and so is the order for a sort type with no case
    /// here.
    /// </summary>
    void GetSortList(PlayerEquipManage.SetInfo setInfo, ref List<PlayerBase> pbs)
    {
        if (null == pbs || 0 >= pbs.Count)
            return;

        switch (setInfo.playerSortType)
        {
            case TeamManage.Equip.PlayerSortType.HighOverall: pbs.Sort(TeamManage.Utility.GetRosterInvenCompare); break;
            // LowOverall is the HighOverall order reversed: if HighOverall gives [P1,P2,P3],
            // LowOverall gives [P3,P2,P1]. List.Sort is unstable, so players that compare equal
            // may swap places between calls.
            case TeamManage.Equip.PlayerSortType.LowOverall: pbs.Sort(TeamManage.Utility.GetRosterInvenCompare); pbs.Reverse(); break;
            case TeamManage.Equip.PlayerSortType.Latest: pbs.Sort(TeamManage.Utility.GetPlayerCompareLatest); break;
            default: break;
        }
    }

    /// <summary>
    /// Pushes the current roster type to each roster item, then sets the three labels. An enum
    /// value with no case gives an empty label.
    /// </summary>
    private void SetCurrFilterSort(PlayerEquipManage.SetInfo setInfo)
    {
        SetRosterFilter(setInfo);
        UIUtil.SetLabel(label_curRosterFilterName, GetCurRosterFilterName(setInfo));
        UIUtil.SetLabel(label_curPositionFilterName, GetCurFilterName(setInfo));
        UIUtil.SetLabel(label_curSortName, GetCurSortName(setInfo));
    }

    void SetRosterFilter(PlayerEquipManage.SetInfo setInfo)
    {
        if (uiRosterFilterItems != null && 0 < uiRosterFilterItems.Length)
        {
            for (int i = 0; i < uiRosterFilterItems.Length; i++)
            {
                uiRosterFilterItems[i].Apply(setInfo.rosterFilterType);
            }
        }
    }

    string GetCurRosterFilterName(PlayerEquipManage.SetInfo setInfo)
    {
        switch (setInfo.rosterFilterType)
        {
            case TeamManage.Equip.RosterType.RosterA: return Manage.Utility.GetString(929139);
            case TeamManage.Equip.RosterType.RosterB: return Manage.Utility.GetString(929140);
            case TeamManage.Equip.RosterType.None: return Manage.Utility.GetString(929141);
            default: break;
        }

        return string.Empty;
    }

    string GetCurFilterName(PlayerEquipManage.SetInfo setInfo)
    {
        switch (setInfo.posFilterType)
        {
            case TeamManage.Equip.PlayerFilterType.PosAll: return Manage.Utility.GetString(929100);
            case TeamManage.Equip.PlayerFilterType.PosSP: return Manage.Utility.GetString(929101);
            case TeamManage.Equip.PlayerFilterType.PosRP: return Manage.Utility.GetString(929102);
            case TeamManage.Equip.PlayerFilterType.PosCP: return Manage.Utility.GetString(929103);
            case TeamManage.Equip.PlayerFilterType.Pos1B: return Manage.Utility.GetString(929104);
            case TeamManage.Equip.PlayerFilterType.Pos2B: return Manage.Utility.GetString(929105);
            case TeamManage.Equip.PlayerFilterType.Pos3B: return Manage.Utility.GetString(929106);
            case TeamManage.Equip.PlayerFilterType.PosC: return Manage.Utility.GetString(929107);
            case TeamManage.Equip.PlayerFilterType.PosDH: return Manage.Utility.GetString(929108);
            case TeamManage.Equip.PlayerFilterType.PosSS: return Manage.Utility.GetString(929109);
            case TeamManage.Equip.PlayerFilterType.PosRF: return Manage.Utility.GetString(929110);
            case TeamManage.Equip.PlayerFilterType.PosCF: return Manage.Utility.GetString(929111);
            case TeamManage.Equip.PlayerFilterType.PosLF: return Manage.Utility.GetString(929112);
            default: break;
        }

        return string.Empty;
    }

    string GetCurSortName(PlayerEquipManage.SetInfo setInfo)
    {
        switch (setInfo.playerSortType)
        {
            case TeamManage.Equip.PlayerSortType.Latest: return Manage.Utility.GetString(929026);
            case TeamManage.Equip.PlayerSortType.HighOverall: return Manage.Utility.GetString(929083);
            case TeamManage.Equip.PlayerSortType.LowOverall: return Manage.Utility.GetString(929084);
            default: break;
        }

        return string.Empty;
    }

    /// <summary>
    /// Only rows that already exist get the flag. The step screen's Apply therefore calls this
    /// after rebuilding the list.
    /// </summary>
    public void SetEquipSlotFlip(bool isFlip)
    {
        if (null == playerInfoItems)
            return;
        foreach (var item in playerInfoItems)
        {
            item.SetEquipSlotFlip(isFlip);
        }
    }

    /// <summary>
    /// Assigned to each row's onClickUID and also used for the automatic fallback selection in the
    /// filter methods.
    /// </summary>
    void OnClickPlayer(int uID)
    {
        if (null != onClickCard)
            onClickCard(uID);
    }

    public void OnRosterFilter(TeamManage.Equip.RosterType type)
    {
        if (null != onRosterFilter)
            onRosterFilter(type);
    }

    void OnPosFilter(TeamManage.Equip.PlayerFilterType type)
    {
        if (null != onPosFilter)
            onPosFilter(type);
    }

    void OnPlayerSort(TeamManage.Equip.PlayerSortType type)
    {
        if (null != onPlayerSort)
            onPlayerSort(type);
    }

    /// <summary>
    /// The three open handlers play the menu sound and raise their delegate. The owner then calls
    /// the matching Open…Box with SetInfo so the box shows the current choice.
    /// </summary>
    public void OnClickRosterFilterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickRosterFilterBox)
            onClickRosterFilterBox();
    }

    public void OnClickPosFilterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickFilterBox)
            onClickFilterBox();
    }

    public void OnClickPlayerSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickSortBox)
            onClickSortBox();
    }

    /// <summary>
    /// Closes the position and sort boxes. The roster box is not touched here.
    /// </summary>
    public void OnCloseBox()
    {
        uiPlayerFilterBox.CloseFilterUI();
        uiPlayerSortBox.CloseSortUI();
    }

    public void OpenRosterFilterBox(PlayerEquipManage.SetInfo setInfo)
    {
        uiRosterFilterBox.Apply(setInfo.rosterFilterType);
    }

    public void OpenFilterBox(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerFilterBox.Apply(setInfo.posFilterType);
    }

    public void OpenSortBox(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerSortBox.Apply(setInfo.playerSortType);
    }
}
