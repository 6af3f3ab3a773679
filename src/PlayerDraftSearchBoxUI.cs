/*
 * Runs the draft player-search popup. The static Open activates the panel, applies a SetInfo,
 * stores the onSearch callback and registers Adjust for favorite refreshes. Apply first rebuilds
 * the manager's blind-kind lists from the players already drafted. It then pushes the SetInfo into
 * four nested panels: the draft summary, the search input, the result list and the selected-player
 * view. Simple search checks the typed name and forwards a SearchInfo with kind 0. Detail search
 * opens the auction detail box and rejects any result whose kind is blind for the current
 * nomination item. The static Close deactivates the panel, calls onClose(true) and removes the
 * refresh registration.
 */
using Auction;
using Auction.App;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;


#region PlayerDraftSearchBoxUI

/// <summary>
/// 드래프트 선수 검색 UI.
/// </summary>
public class PlayerDraftSearchBoxUI : UIBase
{
    /// <summary>
    /// 선수 선택 callback
    /// </summary>
    public Action onSelect = null;

    /// <summary>
    /// 검색 callback.
    /// </summary>
    public Action<SearchInfo> onSearch = null;

    /// <summary>
    /// 선수 클릭 callback.
    /// </summary>
    public Action<PlayerBase> onClickPlayer = null;

    /// <summary>
    /// close callback.
    /// isOk : true(ok), false(cancel)
    /// </summary>
    public Action<bool> onClose = null;

    /// <summary>
    /// Each nested panel is serialized on this object and gets its Init call from Init before any
    /// Apply.
    /// </summary>
    [SerializeField] private DraftInfoUI uiDraftInfo = null;
    [SerializeField] private SearchUI uiSearch = null;
    [SerializeField] private SearchListUI uiSearchList = null;
    [SerializeField] private SelectPlayerUI uiSelectPlayer = null;

    /// <summary>
    /// This stays null until Apply runs. Almost every handler below dereferences it.
    /// </summary>
    public PlayerDraft.SetInfo setInfo { get; private set; }
    /// <summary>
    /// This is written only by OnChangeInput. It is checked only when simple search is clicked.
    /// </summary>
    public string searchName        { get; private set; }


    /// <summary>
    /// The list's click callback is wired here, so a row click goes through OnClickPlayer and plays
    /// the sound before reaching onClickPlayer.
    /// </summary>
    public override void Init()
    {
        base.Init();

        uiDraftInfo.Init();
        uiSearch.Init();
        uiSearchList.Init();
        uiSearchList.onClickPlayer = this.OnClickPlayer;
        uiSelectPlayer.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// This goes through the static Close, so onClose fires and the favorite refresh is
    /// unregistered.
    /// </summary>
    public override bool Shuts()
    {
        Close();

        return true;
    }


    /// <summary>
    /// Re-enabling re-runs layout and scroll reset on the result list.
    /// </summary>
    public void OnEnable()
    {
        uiSearchList.OnEnable();
    }

    public bool Initialize()
    {
        return true;
    }

    /// <summary>
    /// setInfo must be stored before SetBlindList, because that method reads setInfo's item table
    /// data and draft list.
    /// </summary>
    public void Apply(PlayerDraft.SetInfo setInfo)
    {
        this.setInfo = setInfo;

        // UI에서 드래프트 모든 경우에 대응하기 어려워서 여기서 보정.
        SetBlindList();

        Refresh();
    }

    /// <summary>
    /// The result list is applied last, and its selection highlight is reapplied after the rows are
    /// rebuilt.
    /// </summary>
    public void Refresh()
    {
        uiDraftInfo.Apply(setInfo);
        uiSearch.Apply(setInfo);
        uiSelectPlayer.Apply(setInfo);

        SetSearchListUI(setInfo);
    }

    /// <summary>
    /// This is registered as the favorite refresh callback. It re-applies only the selected-player
    /// panel, which updates the favorite icon and the select button.
    /// </summary>
    public void Adjust()
    {
        if (null != uiSelectPlayer)
        {
            uiSelectPlayer.Apply(setInfo);
        }
    }

    /// <summary>
    /// Apply recreates the rows, so SetSelected has to run afterwards to restore the highlight.
    /// </summary>
    public void SetSearchListUI(PlayerDraft.SetInfo setInfo)
    {
        uiSearchList.Apply(setInfo);

        // 선택 상태 갱신.
        uiSearchList.SetSelected(setInfo);
    }


    public void SetInputName(string playerName)
    {
        uiSearch.SetPlayerName(playerName);
    }

    public void ResetInputName()
    {
        uiSearch.SetPlayerName(string.Empty);
    }


    /// <summary>
    /// true shows the clear button and false shows the simple-search button.
    /// </summary>
    public void SetSearchButton(bool bSearch)
    {
        uiSearch.Apply(bSearch);
    }


    /// <summary>
    /// 간편검색.
    /// </summary>
    public void OnClickSimpleSearch()
    {
        // The sound plays before validation, so it is heard even when the name is rejected. No
        // search fires if onSearch is null.
        AppSound.PlayUISound(UIEffectSound.Ok);

        // 빈 이름 체크.
        if (IsVaildName(searchName))
        {
            SearchInfo searchInfo = new SearchInfo();
            searchInfo.name = searchName;
            searchInfo.kind = 0;

            if (null != onSearch)
            {
                onSearch(searchInfo);
            }
        }
    }

    /// <summary>
    /// After the clear, searchInfo.Count is expected to be 0, so the Refresh switches SearchUI back
    /// to the simple-search button.
    /// </summary>
    public void OnClickSearchClear()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        setInfo.ClearSearchInfo();
        ResetInputName();
        Refresh();
    }

    /// <summary>
    /// 상세검색.
    /// </summary>
    public void OnClickDetailSearch()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // setInfo.IsBlind is passed as a predicate so the detail box can query which kinds are
        // blocked. The chosen criteria come back through OnDetailSearch.
        AuctionDetailSearchBoxUI.Open(OnDetailSearch, setInfo.IsBlind);
    }


    /// <summary>
    /// 즐겨찾기 클릭.
    /// </summary>
    public void OnClickFavorite()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // The flag returned by Utility.ApplyFavoritePlayer sets the icon colour directly, without
        // a full refresh.
        bool bFavorite = Utility.ApplyFavoritePlayer(setInfo.selPlayerBase.playerID);
        uiSelectPlayer.SetFavoriteIcon(bFavorite);
    }

    /// <summary>
    /// 지명권 타입별 현황 상세정보 클릭.
    /// </summary>
    public void OnClickNominationDetail()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        PlayerDraftNominationKindDetailBoxUI.Open(setInfo);
    }

    /// <summary>
    /// The raw input value is stored on every change. Validation happens only in IsVaildName.
    /// </summary>
    public void OnChangeInput(UIInput input)
    {
        searchName = input.value;
    }


    /// <summary>
    /// 유효한 name인지 검사.
    /// </summary>
    private bool IsVaildName(string name)
    {
        // A name must be non-empty, at least two characters, and made only of ASCII letters,
        // digits and characters in the range ㄱ to 힣. For example, "A" fails the length check, "Kim
        // Lee" fails because the space is outside the class, and "김철수" passes. Empty and short
        // names show the same message.
        if (string.IsNullOrEmpty(name))
        {
            MessageUI.Active(ManagedStringID.ERR_AU_SEARCH_NAME_NULL, 2f);
            return false;
        }

        if (name.Length < 2)
        {
            MessageUI.Active(ManagedStringID.ERR_AU_SEARCH_NAME_NULL, 2f);
            return false;
        }

        if (Regex.IsMatch(name, @"[^A-Za-z0-9ㄱ-힣]", RegexOptions.IgnoreCase))
        {
            MessageUI.Active(ManagedStringID.ERR_AU_SEARCH_NAME_INVALID, 2f);
            return false;
        }

        return true;
    }

    /// <summary>
    /// There are two gates. A kind in the overall max list is refused first, with the max-count
    /// message. Then a kind that is full for the current nomination item is refused. For example,
    /// if the premium item is in use and kind 2 has used its premium picks but not its overall
    /// limit, the second gate shows the select-count message with the item and kind names. The
    /// generic check message is kept when kind data or item data is missing.
    /// </summary>
    private void OnDetailSearch(SearchInfo searchInfo)
    {
        if (setInfo.IsMaxNominationKind(searchInfo.kind))
        {
            string playerKind = Manage.Utility.GetString(ManagedStringID.ERR_PLAYERDRAFT_NOMINATION_CHECK);
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(searchInfo.kind);
            if (null != kindData)
            {
                playerKind = Manage.Utility.GetStringFormat(ManagedStringID.ERR_PLAYERDRAFT_NOMINATION_CHECK_MAXCOUNT,
                                                            Manage.Utility.GetString(kindData.stringID));
            }
            MessageUI.Active(playerKind, 3f);

            return;
        }

        if (setInfo.IsMaxNominationKindByItemID(setInfo.useItemID, searchInfo.kind))
        {
            string playerKind = Manage.Utility.GetString(ManagedStringID.ERR_PLAYERDRAFT_NOMINATION_CHECK);
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(searchInfo.kind);
            if (null != kindData)
            {
                if (setInfo.IsMaxNominationKind(searchInfo.kind))
                    playerKind = Manage.Utility.GetStringFormat(ManagedStringID.ERR_PLAYERDRAFT_NOMINATION_CHECK_MAXCOUNT,
                                                                 Manage.Utility.GetString(kindData.stringID));
                else
                {
                    ItemTBLData itemTbl = ItemTBL.GetData(setInfo.useItemID);
                    if (null != itemTbl)
                        playerKind = Manage.Utility.GetStringFormat(ManagedStringID.ERR_PLAYERDRAFT_NOMINATION_CHECK_SELECTCOUNT,
                                                                       Manage.Utility.GetString(itemTbl.itemName), Manage.Utility.GetString(kindData.stringID));
                }
            }
            MessageUI.Active(playerKind, 3f);

            return;
        }

        // Only criteria that pass both gates reach the caller.
        if (null != onSearch)
        {
            onSearch(searchInfo);
        }
    }

    private void SetSelected(PlayerDraft.SetInfo setInfo)
    {
        uiSearchList.SetSelected(setInfo);
    }

    /// <summary>
    /// The selection is not changed here. The outer onClickPlayer handler decides what a click
    /// does.
    /// </summary>
    private void OnClickPlayer(PlayerBase pBase)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickPlayer)
        {
            onClickPlayer(pBase);
        }
    }

    /// <summary>
    /// 선택 click.
    /// </summary>
    public void OnClickSelectPlayer()
    {
        // onSelect runs before Close, and Close then reports onClose(true).
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onSelect)
        {
            onSelect();
        }

        Close();
    }

    /// <summary>
    /// The row highlight is updated and the selected-player panel is redrawn together with the
    /// price graph.
    /// </summary>
    public void SetAuctionGraphUI(WeeklyPrice weeklyPrice)
    {
        SetSelected(setInfo);
        uiSelectPlayer.Refresh(setInfo, weeklyPrice);
    }

    /// <summary>
    /// The manager's lists are cleared and then refilled. Kinds are taken as 1 through the number
    /// of entries from GetAllKindID, not as the returned IDs themselves.
    /// </summary>
    public void SetBlindList()
    {
        setInfo.draftMgr.BlindListClear();

        List<int> allKindIDs = PlayerDefineKindTBL.GetAllKindID();
        bool basicBlind = false;
        bool premiumBlind = false;
        bool maxBlind = false;

        for (int i = 0; i < allKindIDs.Count; i++)
        {
            // All three out flags are overwritten on each iteration, so nothing carries over
            // between kinds.
            FindBlindKind(i + 1, out basicBlind, out premiumBlind, out maxBlind);
            if (basicBlind)
                setInfo.SetBlindBasicKind(i + 1);

            if (premiumBlind)
                setInfo.SetBlindPremiumKind(i + 1);

            if (maxBlind)
                setInfo.SetBlindMaxKind(i + 1);
        }
    }

    public void FindBlindKind(int kind, out bool basicBlind, out bool premiumBlind, out bool maxBlind)
    {
        // The basic and premium items' itemEffectValue serve as the nomination types that are
        // compared with each draft entry's nominationType.
        int basictype = setInfo.basicTBLData.itemEffectValue;
        int basicCount = 0;
        int premiumtype = setInfo.premiumTBLData.itemEffectValue;
        int premiumCount = 0;
        bool basicFull;
        bool premiumFull;
        bool maxFull;
        DraftNominationKindData nominationData = DraftNominationTBL.GetData(setInfo.draftMgr.draftType, kind);

        // Only entries whose player has this cardKind are counted. Entries with a null player, or
        // a nomination type that matches neither item, add to neither count.
        for (int i = 0; i < setInfo.lstDrafts.lstDraftBases.Count; ++i)
        {
            PlayerDraftBase playerdraftBase = setInfo.lstDrafts.lstDraftBases[i];
            if (playerdraftBase != null)
            {
                if (playerdraftBase.player == null || kind != playerdraftBase.player.cardKind)
                    continue;

                if (basictype == playerdraftBase.nominationType)
                {
                    basicCount++;
                }
                else if (premiumtype == playerdraftBase.nominationType)
                {
                    premiumCount++;
                }

            }
        }

        // Worked example: basic pickCount 2, premium pickCount 1, limitMaxCount 2, with one basic
        // pick and one premium pick of this kind. That gives basicFull false (2<=1), premiumFull
        // true (1<=1) and maxFull true (2<=2).
        int basicNominationCount = nominationData.GetData(basictype).pickCount;
        int premiumNominationCount = nominationData.GetData(premiumtype).pickCount;
        int tempMaxCount = nominationData.limitMaxCount;

        // The comparisons use <=, so a count above the limit still counts as full.
        basicFull = basicNominationCount <= basicCount ? true : false;
        premiumFull = premiumNominationCount <= premiumCount ? true : false;
        maxFull = tempMaxCount <= basicCount + premiumCount ? true : false;

        basicBlind = basicFull;
        premiumBlind = premiumFull;
        maxBlind = maxFull;
    }


    /// <summary>
    /// Open.
    /// </summary>
    public static PlayerDraftSearchBoxUI Open(PlayerDraft.SetInfo setInfo, Action<SearchInfo> onSearch)
    {
        // Apply runs before onSearch is assigned. onSelect, onClickPlayer and onClose are not set
        // here, so the caller assigns them on the returned panel. The "PlayerDraft_Favorite" key
        // is the same one Close removes.
        PlayerDraftSearchBoxUI ui = MainUI.ActiveUI<PlayerDraftSearchBoxUI>(UI.PlayerDraftSearchBoxUI,
                                                                    new UIResc("PlayerDraft/PlayerDraftSearchBoxUI"));
        if (null != ui)
        {
            ui.Apply(setInfo);

            ui.onSearch = onSearch;

            RefreshUI.Register("PlayerDraft_Favorite", RefreshType.Auction_Favorite, ui.Adjust, false);
        }

        return ui;
    }

    /// <summary>
    /// Close.
    /// </summary>
    public static void Close()
    {
        // onClose always receives true, whether the panel closes through Shuts or through select.
        // The refresh key is removed even when no panel was found.
        PlayerDraftSearchBoxUI ui = MainUI.InactiveUI<PlayerDraftSearchBoxUI>(UI.PlayerDraftSearchBoxUI);
        if (null != ui)
        {
            if (null != ui.onClose)
            {
                ui.onClose(true);
            }
        }

        RefreshUI.Remove("PlayerDraft_Favorite");
    }


    /// <summary>
    /// 드래프트 정보 UI.
    /// </summary>
    [Serializable]
    public class DraftInfoUI
    {
        [SerializeField] private UILabel label_SearchDesc = null;
        [SerializeField] private UISprite sprite_NominationIcon = null;
        [SerializeField] private UILabel label_NominationType = null;
        [SerializeField] private UILabel label_NominationCount = null;


        public void Init()
        {
            UIUtil.SetLabel(label_SearchDesc, ManagedStringID.PLAYERDRAFT_SEARCH_BOX_DRPLAYERLIST_DESC);
        }

        public void Apply(PlayerDraft.SetInfo setInfo)
        {
            SetNominationIcon(setInfo);
            SetNominationType(setInfo);
            SetNominationInfo(setInfo);
        }

        private void SetNominationIcon(PlayerDraft.SetInfo setInfo)
        {
            // "-" is used when neither item is in use. If both flags are set, premium wins because
            // it is checked last.
            string iconName = "-";
            if (setInfo.isUseBasic)
            {
                iconName = "D_ICON_001";
            }
            if (setInfo.isUsePremium)
            {
                iconName = "D_ICON_002";
            }

            UIUtil.SetSprite(sprite_NominationIcon, iconName, true);
        }

        private void SetNominationType(PlayerDraft.SetInfo setInfo)
        {
            // The label stays empty when neither flag is set. Premium overrides basic in the same
            // way as the icon.
            string type = string.Empty;
            if (setInfo.isUseBasic)
            {
                type = Manage.Utility.GetString(ManagedStringID.PLAYERDRAFT_SEARCH_BOX_NOMINATION_BASIC);
            }
            if (setInfo.isUsePremium)
            {
                type = Manage.Utility.GetString(ManagedStringID.PLAYERDRAFT_SEARCH_BOX_NOMINATION_PREMIUM);
            }

            UIUtil.SetLabel(label_NominationType, type);
        }

        private void SetNominationInfo(PlayerDraft.SetInfo setInfo)
        {
            // The picked count is the current slot minus one, clamped at zero. Slot 4 shows 3
            // picked, and slot 0 shows 0, out of lstDrafts.count.
            int pickedCount = (0 < setInfo.nextPickSlotNo) ? setInfo.nextPickSlotNo - 1 : 0;
            UIUtil.SetLabel(label_NominationCount, Manage.Utility.GetStringFormat(ManagedStringID.PLAYERDRAFT_SELECT_COND_STATE,
                                                                           pickedCount, setInfo.lstDrafts.count));
        }
    }

    /// <summary>
    /// 검색 UI.
    /// </summary>
    [Serializable]
    public class SearchUI
    {
        [SerializeField] private UILabel label_SearchDesc = null;
        [SerializeField] private UIInput input_PlayerName = null;
        [SerializeField] private UIButton button_SimpleSearch = null;
        [SerializeField] private UIButton button_SearchClear = null;


        public void Init()
        {
            UIUtil.SetLabel(label_SearchDesc, ManagedStringID.COMMON_SEARCH_CONDITION);
        }

        public void Apply(PlayerDraft.SetInfo setInfo)
        {
            // Any results show the clear button. For example, a Count of 5 hides simple search and
            // shows clear.
            Apply(0 < setInfo.searchInfo.Count);
        }

        public void Apply(bool bSearch)
        {
            SetButton(bSearch);
        }

        public void SetPlayerName(string playerName)
        {
            if (null != input_PlayerName)
            {
                input_PlayerName.value = playerName;
            }
        }

        /// <summary>
        /// Exactly one of the two buttons is active at a time.
        /// </summary>
        private void SetButton(bool bSearch)
        {
            UIUtil.SetActive(button_SimpleSearch, !bSearch);
            UIUtil.SetActive(button_SearchClear, bSearch);
        }
    }

    /// <summary>
    /// 드래프트 선수 리스트.
    /// </summary>
    [Serializable]
    public class SearchListUI
    {
        public Action<PlayerBase> onClickPlayer = null;

        [SerializeField] private GameObject root = null;
        [SerializeField] private Unit.ScrollViewUI unit_ScrollView = null;

        /// <summary>
        /// items is whatever searchInfo.lstPlayers returns when Apply runs. UpdateScrollview
        /// indexes into it when recycling rows.
        /// </summary>
        private List<SearchPlayerInfo> items = null;
        private PlayerDraft.SetInfo setInfo;

        /// <summary>
        /// Six pooled rows are created and bound. The remaining results are bound as rows wrap
        /// while scrolling.
        /// </summary>
        private int showItemCount { get { return 6; } }


        /// <summary>
        /// UpdateScrollview is hooked to wrap updates, so recycled rows get rebound to the item at
        /// their real index.
        /// </summary>
        public void Init()
        {
            App.Utility.Assert(null != unit_ScrollView);

            unit_ScrollView.Init();

            unit_ScrollView.MakeGameObjectPool(showItemCount, 5);

            unit_ScrollView.onWrapUpdate = this.UpdateScrollview;

            SetStaticUI();
        }

        public void Clear()
        {
            items = null;

            // This drops the list reference and clears the scroll view's contents.
            unit_ScrollView.Clear();
        }

        public void OnEnable()
        {
            if (unit_ScrollView != null)
            {
                unit_ScrollView.Reposition();
                unit_ScrollView.ResetPosition();
            }
        }

        public void Apply(PlayerDraft.SetInfo setInfo)
        {
            this.setInfo = setInfo;
            this.items = setInfo.searchInfo.lstPlayers;
            ResetScrollView();
        }

        public void Refresh(bool isApply)
        {
            if (isApply)
                ResetScrollView();
            else
                RefreshScrollView();
        }

        public void SetSelected(PlayerDraft.SetInfo setInfo)
        {
            if (null != unit_ScrollView && null != unit_ScrollView.list)
            {
                foreach (GameObject go in unit_ScrollView.list)
                {
                    PlayerDraftSearchPlayerItemUI ui = go.GetComponent<PlayerDraftSearchPlayerItemUI>();
                    if (null == ui)
                        continue;

                    ui.SetSelected(setInfo);
                }
            }
        }

        /// <summary>
        /// RemoveAll runs first so that an empty result leaves a blank list. For example, with 20
        /// results the wrap size is set to 20 and six rows are bound to items 0 through 5. The rest
        /// are bound by UpdateScrollview as the rows recycle.
        /// </summary>
        private void ResetScrollView()
        {
            if (null == unit_ScrollView)
                return;

            unit_ScrollView.RemoveAll();

            if (null == items || 1 > items.Count)
                return;

            unit_ScrollView.wrapContents.hideInactive = false;

            unit_ScrollView.SetWrapContents(items.Count);

            int count = Mathf.Min(showItemCount, items.Count);
            for (int i = 0; i < count; ++i)
            {
                if (items.Count <= i)
                    return;

                PlayerDraftSearchPlayerItemUI ui = unit_ScrollView.AddItem<PlayerDraftSearchPlayerItemUI>();
                if (null != ui)
                {
                    ui.Apply(items[i]);
                    ui.onClickPlayer = OnClickPlayer;
                }
            }

            unit_ScrollView.Reposition();
            unit_ScrollView.ResetPosition();
            // This sort runs after positioning so the visible rows are updated right away.
            unit_ScrollView.SortBasedOnScrollMovement();    // 선택 딜레이 에러관련 UI갱신 Call.
        }

        /// <summary>
        /// This redraws the rows that already exist without rebinding them to new items.
        /// </summary>
        private void RefreshScrollView()
        {
            if (null == unit_ScrollView)
                return;

            if (null == items || 1 > items.Count)
                return;

            int count = Mathf.Min(showItemCount, items.Count);
            for (int i = 0; i < count; ++i)
            {
                if (items.Count <= i)
                    return;

                PlayerDraftSearchPlayerItemUI ui = unit_ScrollView.FindItem<PlayerDraftSearchPlayerItemUI>(i);
                if (null != ui)
                {
                    ui.Refresh();
                }
            }
        }

        /// <summary>
        /// wrapIndex picks the pooled row and realIndex picks the data. Indexes past the end of
        /// items are ignored. The selection is reapplied so the highlight follows the data rather
        /// than the recycled row.
        /// </summary>
        private void UpdateScrollview(GameObject go, int wrapIndex, int realIndex)
        {
            if (null == items || 1 > items.Count)
                return;

            if (realIndex < items.Count)
            {
                PlayerDraftSearchPlayerItemUI ui = unit_ScrollView.FindItem<PlayerDraftSearchPlayerItemUI>(wrapIndex);
                if (null != ui)
                {
                    ui.Apply(items[realIndex]);
                    ui.onClickPlayer = OnClickPlayer;
                    ui.SetSelected(setInfo);
                }
            }
        }

        private void SetStaticUI()
        {
            UIUtil.SetLabel(root, "Label_TeamDesc", ManagedStringID.AUCTION_SEARCH_LIST_TEAM_NAME);
            UIUtil.SetLabel(root, "Label_YearDesc", ManagedStringID.AUCTION_SEARCH_LIST_YEAR);
            UIUtil.SetLabel(root, "Label_NameDesc", ManagedStringID.AUCTION_SEARCH_LIST_PLAYER_NAME);
            UIUtil.SetLabel(root, "Label_KindDesc", ManagedStringID.AUCTION_SEARCH_LIST_PLAYER_KIND);
            UIUtil.SetLabel(root, "Label_OverallDesc", ManagedStringID.AUCTION_SEARCH_LIST_OVERALL);
            UIUtil.SetLabel(root, "Label_PositionDesc", ManagedStringID.AUCTION_SEARCH_LIST_POSITION);
            UIUtil.SetLabel(root, "Label_AuctionPriceDesc", ManagedStringID.AUCTION_SEARCH_LIST_AUCTION_PRICE);
        }

        private void OnClickPlayer(PlayerBase pBase)
        {
            if (null != onClickPlayer)
            {
                onClickPlayer(pBase);
            }
        }
    }

    /// <summary>
    /// 선수 선택 UI.
    /// </summary>
    [Serializable]
    public class SelectPlayerUI
    {
        [SerializeField] private GameObject root = null;

        [SerializeField] private GameObject rootPlayer = null;
        [SerializeField] private GameObject rootEmpty = null;

        [SerializeField] private Unit.PlayerBaseUI unit_PlayerBase = null;
        [SerializeField] private GameObject root_PitcherPos = null;
        private Unit.PlayerPitchRankUI uiPitcherPos = null;
        [SerializeField] private GameObject root_BatterPos = null;
        private Unit.PlayerPositionRankUI uiBatterPos = null;
        [SerializeField] private GameObject root_Ability = null;
        private AuctionAbilityUI uiAbility = null;
        [SerializeField] private AuctionGraphUI uiGraph = null;
        [SerializeField] private UISprite sprite_FavoriteIcon = null;

        [SerializeField] private UIButton button_OnSelect = null;


        /// <summary>
        /// Each sub-prefab is created only while its field is still null, so calling Init again
        /// does not create duplicates.
        /// </summary>
        public void Init()
        {
            SetStaticUI();

            if (null == uiPitcherPos)
            {
                uiPitcherPos = UIUtil.GetPrefab<Unit.PlayerPitchRankUI>(root_PitcherPos, new UIResc("Frame/PitchRankFrameUI"));
            }

            if (null == uiBatterPos)
            {
                uiBatterPos = UIUtil.GetPrefab<Unit.PlayerPositionRankUI>(root_BatterPos, new UIResc("Frame/BatterPosRankFrameUI"));
            }

            if (null == uiAbility)
            {
                uiAbility = UIUtil.GetPrefab<AuctionAbilityUI>(root_Ability, new UIResc("PlayerRecruit/AuctionAbilityUI"));
            }
        }

        public void Apply(PlayerDraft.SetInfo setInfo)
        {
            SetPlayer(setInfo);
            SetFavoriteIcon(setInfo);
        }

        /// <summary>
        /// Unlike Apply, this also redraws the price graph.
        /// </summary>
        public void Refresh(PlayerDraft.SetInfo setInfo, WeeklyPrice weeklyPrice)
        {
            SetPlayer(setInfo);
            SetAuctionGraphUI(weeklyPrice);
            SetFavoriteIcon(setInfo);
        }


        public void SetFavoriteIcon(PlayerDraft.SetInfo setInfo)
        {
            // When nothing is selected, the icon keeps its previous colour.
            if (setInfo.isSelSearchPlayer)
            {
                SetFavoriteIcon(Utility.IsFavorite(setInfo.selPlayerBase.playerID));
            }
        }

        public void SetFavoriteIcon(bool bActive)
        {
            UIUtil.SetColor(sprite_FavoriteIcon,
                                bActive ? CustomColor.Color_13 : CustomColor.Color_07);
        }


        private void SetPlayer(PlayerDraft.SetInfo setInfo)
        {
            // The player root and the empty root swap visibility based on whether a selection
            // exists. The button state is set before the details are filled in.
            SetActiveEmply(setInfo.isSelSearchPlayer);
            SetEnableButton(setInfo);

            if (setInfo.isSelSearchPlayer)
            {
                PlayerBase pBase = setInfo.selPlayerBase;
                if (null != unit_PlayerBase)
                {
                    unit_PlayerBase.Apply(pBase);
                }
                if (null != uiAbility)
                {
                    uiAbility.Apply(pBase);
                }
                // Only one rank panel shows: the pitch rank panel for pitchers, the position rank
                // panel for everyone else.
                if (null != uiPitcherPos && null != uiBatterPos)
                {
                    SetActivePos(pBase.isPitcher);
                    if (pBase.isPitcher)
                    {
                        uiPitcherPos.Apply(pBase);
                    }
                    else
                    {
                        uiBatterPos.Apply(pBase);
                    }

                }

                Card.Utility.AllSetPlayerCardIconAtlas(rootPlayer);
            }
        }

        private void SetAuctionGraphUI(WeeklyPrice weeklyPrice)
        {
            // A null weeklyPrice leaves the graph as it was. Otherwise the old graph data is
            // cleared, today's info is appended, and the graph is drawn again.
            if (null == weeklyPrice)
                return;

            ResetGraph();

            weeklyPrice.AddAuctionInfo(weeklyPrice.todayInfo);

            uiGraph.SetStaticUI();
            uiGraph.Apply(weeklyPrice);
        }

        private void ResetGraph()
        {
            if (null != uiGraph && null != uiGraph.curData)
            {
                uiGraph.curData.ClearList();
            }
        }

        private void SetEnableButton(PlayerDraft.SetInfo setInfo)
        {
            if (setInfo.isSelSearchPlayer)
            {
                // Select is enabled only when the chosen player's ID is not already in the draft
                // list.
                UIUtil.SetButton(button_OnSelect, !setInfo.lstDrafts.IsFindByPlayerID(setInfo.selPlayerBase.playerID));
            }
            else
            {
                UIUtil.SetButton(button_OnSelect, false);
            }
        }

        private void SetActiveEmply(bool bActive)
        {
            // Exactly one of the player root and the empty root is active at a time.
            UIUtil.SetActive(rootPlayer, bActive);
            UIUtil.SetActive(rootEmpty, !bActive);
        }

        private void SetActivePos(bool isPitcher)
        {
            UIUtil.SetActive(uiPitcherPos, isPitcher);
            UIUtil.SetActive(uiBatterPos, !isPitcher);
        }

        private void SetStaticUI()
        {
            UIUtil.SetLabel(root, "Label_EmptyDesc", ManagedStringID.PLAYERDRAFT_SEARCH_RESULT_NONE);
            UIUtil.SetLabel(root, "LabelGx_OnSelect", ManagedStringID.PLAYERDRAFT_SEARCH_BOX_BTN_SELECT);
        }
    }
}
#endregion
