/*
 * Runs the auction tab of the player recruit scene. Enter binds the UI's click delegates to
 * handlers here, and most handlers store a selection or search state in auctionMgr and then send a
 * request through sceneProtocol. The public methods ApplyGoodsAndPlayerInfo, ApplyPlayerInfo,
 * ApplyRegistPlayerInfo, AdjustRegistCount and Refresh take results and route them to the sub-UI
 * chosen by currStat. ChangeState sets currStat before it sends each request. Confirmation dialogs
 * split actions into two steps: the chosen item is held in auctionMgr or in a field between the
 * click and the confirm callback.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using TeamManage.App;

using Auction;
using static Auction.App.Utility;    

/// <summary>
/// Per-scene state is only currStat, setInfo and eventSellTradeNo. Search, favorite, roster and
/// trade data live in auctionMgr, so Exit resets the search selection, the filters and setInfo's
/// search info explicitly.
/// </summary>
public class PlayerRecruitAuctionScene : PlayerRecruitSubScene
{
    private PlayerRecruitAuctionSceneUI auctionSceneUI;
    /// <summary>
    /// Holds only the latest event-sell trade. A second OnClickEventSell before confirmation
    /// overwrites it.
    /// </summary>
    private long eventSellTradeNo;

    public PlayerRecruitAuctionScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene)
    : base(root, PlayerRecruitSubScene.Type.Auction, bRootScene, bBackScene)
    {
        // Created once per sub-scene object and reused across entries: Enter reads isSearchRecord
        // and searchPlayer from it, and Exit resets its search info.
        setInfo = new Auction.SetInfo();
    }

    /// <summary>
    /// Active auction tab. Enter starts it at Hot and ChangeState updates it. Execute,
    /// ApplyGoodsAndPlayerInfo, ApplyPlayerInfo, OnClickGoodsListItem, OnClickRegistListItem and
    /// Refresh all branch on it.
    /// </summary>
    public PlayerRecruit.AuctionState currStat { get; private set; }
    
    public SetInfo setInfo { get; private set; }

    public override void Enter()
    {
        base.Enter();

        // Most handlers below are private and are reached through these delegate assignments.
        auctionSceneUI = sceneUI.ActivePlayerRecruitAuctionUI();
        if (null != auctionSceneUI) {
            auctionSceneUI.onClickFavorite = OnClickFavorite;

            //탭버튼 눌러 상태변경
            auctionSceneUI.onClickPageChange = ChangeState;

            //AI가 유달하는 선수목록 리스트 클릭
            auctionSceneUI.onClickRecruitValueListItem = OnClickValueListItem;

            //판매 & 구매대행 아이템 클릭
            auctionSceneUI.onClickRecruitPriceListItem = OnClickGoodsListItem;

            //판매 리스트 클릭
            auctionSceneUI.onClickRegistItem = OnClickRegistListItem;

            //판매 기록현황 확인버튼 클릭
            auctionSceneUI.onClickRegistRecord = OnClickRegistRecord;

            //판매 버튼 클릭
            auctionSceneUI.onClickRegist = OnClickRegist;

            //판매 - 아이템 정보 보기 클릭
            auctionSceneUI.onClickRegistDetail = OnClickRegistDetailBox;

            //구매 현황 확인 버튼 클릭
            auctionSceneUI.onClickRecruitRecord = OnClickRecruitRecord;

            //구매 버튼 클릭
            auctionSceneUI.onClickRecruit = OnClickRecruit;

            //구매 - 아이템 정보 보기 클릭
            auctionSceneUI.onClickRecruitDetail = OnClickRecruitDetailBox;

            //찾기 - 선수 종류 선택
            auctionSceneUI.onClickPlayerType = OnClickPlayerType;

            //찾기 - 선수 이름 제거
            auctionSceneUI.onClickSearchClear = OnClickSearchClear;

            //찾기 - 선수 이름 검색
            auctionSceneUI.onClickSearchName = OnClickSearchName;

            //찾기 - 상세 검색
            auctionSceneUI.onClickSearchDetail = OnClickSearchDetail;

            //찾기 - found 클릭
            auctionSceneUI.onClickSearch = OnClickSearch;

            //찾기 - 필터 UI 창 띄우기
            auctionSceneUI.onClickFilterBox = OpenFilterBox;

            //로스터별 선수 목록 - 로스터 선택
            auctionSceneUI.onClickRoster = OnClickRoster;

            //리포트 - 일괄 수령하기
            auctionSceneUI.onClickAllRecive = OnClickAllRecive;

            //리포트 - 판매 완료 수령하기
            auctionSceneUI.onClickSellSuccess = OnClickSuccess;

            //리포트 - 판매 미등록 수령하기
            auctionSceneUI.onClickSellFail = OnClickFail;

            //리포트 - 판매 미등록 재등록하기
            auctionSceneUI.onClickReRegist = OnClickReregist;
            
            //리포트 - 유산탈 획득 선수 판매하기
            auctionSceneUI.onClickEventSell = OnClickEventSell;
        }

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(933094));

        // currStat is set before the UI is applied, so handlers that run during setup see Hot.
        currStat = PlayerRecruit.AuctionState.Hot;
        auctionSceneUI.Apply();
        // The blocker is on for the whole stay in the scene. Execute calls it while on Hot or
        // Favorite, and both Exit and OnBack switch it off.
        AuctionMacroBlocker.OnActive(true);

        //로스터 구매 - 로스터 기본값 배터리 보여주기
        auctionMgr.rosterRecruitInfo.SetRoster(1);
        auctionSceneUI.SetRosterTapName(auctionMgr.rosterRecruitInfo.selectedRoster);

        //찾기 - 선수 타입 기본값 설정
        auctionMgr.searchInfo.kind = 0;
        auctionSceneUI.SetSelectedPlayerTypeName(auctionMgr.searchInfo.kind);

        // Entering with isSearchRecord opens the Search tab and runs a single-player search for
        // searchPlayer's ID. SetSearchResult may overwrite searchInfo.kind with the table's kind,
        // and then the player type is set from the card's kind.
        if (setInfo.isSearchRecord) {
            //실시간 경매장 수동정보에서 넘어왔다면 해당 타입의 선수 찾기 화면을 출력하고 검색
            auctionSceneUI.OnTab(PlayerRecruit.AuctionState.Search);

            PlayerBase info = setInfo.searchPlayer;

            SetSearchResult(info.playerID);
            auctionSceneUI.OnClickPlayerType(info.cardKind);
        } else {
            auctionSceneUI.OnTab(currStat);
        }

        // The counts are cast to byte, which keeps only the low 8 bits, e.g. 300 would show as 44.
        auctionSceneUI.SetRecordLabel((byte)auctionMgr.registCount, (byte)auctionMgr.registCountMax);
    }

    public override void Execute()
    {
        base.Execute();
        // AuctionMacroBlocker.OnAction is only called while Hot or Favorite is the active tab.
        if (currStat == PlayerRecruit.AuctionState.Hot || currStat == PlayerRecruit.AuctionState.Favorite)
            AuctionMacroBlocker.OnAction();
    }

    public override void Exit()
    {
        base.Exit();

        auctionSceneUI = null;
        // auctionMgr keeps its state between entries. For that reason the last Search selection is
        // cleared here, along with setInfo's search info and the filter terms below.
        auctionMgr.searchInfo.lastSelectInfo = null;

        sceneUI.InactivePlayerRecruitAuctionUI();

        //로스터 정보 클리어
        setInfo.ResetSearchInfo();

        //찾기 필터 정보 클리어
        auctionMgr.filterTerms.ResetAll();

        RefreshUI.Remove("Auction_Favorite");

        AuctionMacroBlocker.OnActive(false);
    }

    public override bool OnBack()
    {
        AuctionMacroBlocker.OnActive(false);//백처리할때는 항상 화면 인풋 블럭 끄기 해줘야함.
        // Returns false after switching the blocker off and does no other back handling here.
        return false;
    }

    #region HOT
    private void OnClickValueListItem(int playerID)
    {
        // The selection is written into recruitSelectInfo before sending, so the stored selection
        // matches the request: the player with enchant 1 and break value 0.
        auctionMgr.recruitSelectInfo.playerID = playerID;
        auctionMgr.recruitSelectInfo.enchant = 1;
        auctionMgr.recruitSelectInfo.breakValue = 0;
        sceneProtocol.OnSend_R_AUCTION_GOODS_GRAPH(auctionMgr.recruitSelectInfo.playerID, auctionMgr.recruitSelectInfo.enchant, auctionMgr.recruitSelectInfo.breakValue);
    }
    #endregion

    #region GAME
    /// <summary>
    /// On the Search tab the list and graph are also kept in searchInfo. Hot shows no list here. If
    /// the list has a non-null first entry, a copy of it is passed on as the selected player.
    /// </summary>
    public void ApplyGoodsAndPlayerInfo(List<DefaultInfo> lstInfo, WeeklyPrice graph)
    {
        switch (currStat) {
        case PlayerRecruit.AuctionState.Hot: break;
        case PlayerRecruit.AuctionState.Favorite: auctionSceneUI.favoriteUI.ApplyGoodsList(lstInfo); break;
        case PlayerRecruit.AuctionState.Search:
            auctionMgr.searchInfo.lstLastSearchResult = lstInfo;
            auctionMgr.searchInfo.lastSearchGraph = graph;
            auctionSceneUI.searchUI.ApplyGoodsList(lstInfo); break;
        case PlayerRecruit.AuctionState.Roster: auctionSceneUI.rosterUI.ApplyGoodsList(lstInfo); break;
        }

        // A null list, an empty list or a null first entry stops here, after the tab list was
        // updated, and leaves the player detail as it was.
        if (lstInfo == null || lstInfo.Count == 0 || lstInfo[0] == null) return;

        //Clone 문제로 복사본 사용
        DefaultInfo info = new DefaultInfo();
        info.Copy(lstInfo[0]);
        ApplyPlayerInfo(info, graph);
    }

    private void OnClickGoodsListItem(DefaultInfo info)
    {
        // Search keeps its selection in searchInfo.lastSelectInfo and all other tabs keep it in
        // recruitInfo.selectInfo. The weekly price request uses the item's own player, enchant and
        // break value.
        switch (currStat) {
        case PlayerRecruit.AuctionState.Search: auctionMgr.searchInfo.lastSelectInfo = info; break;
        default: auctionMgr.recruitInfo.selectInfo = info; break;
        }

        sceneProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(info.playerID, info.enchant, (byte)info.breakValue);
    }

    public void ApplyPlayerInfo(DefaultInfo info, WeeklyPrice data)
    {
        // Hot reuses searchUI for the detail view. Only Search writes the info and graph back into
        // searchInfo. Regist and Record have no case, so nothing is shown for them.
        switch (currStat) {
        case PlayerRecruit.AuctionState.Hot:
        {
            bool bFavorite = auctionMgr.IsFavorite(info.playerID);
            auctionSceneUI.searchUI.ApplyPlayerInfo(bFavorite, info, data);
        }
        break;
        case PlayerRecruit.AuctionState.Favorite:
        {
            bool bFavorite = auctionMgr.IsFavorite(info.playerID);
            auctionSceneUI.favoriteUI.ApplyPlayerInfo(bFavorite, info, data);
        }
        break;
        case PlayerRecruit.AuctionState.Search:
        {
            auctionMgr.searchInfo.lastSelectInfo = info;
            auctionMgr.searchInfo.lastSearchGraph = data;
            bool bFavorite = auctionMgr.IsFavorite(info.playerID);
            auctionSceneUI.searchUI.ApplyPlayerInfo(bFavorite, info, data);
        }
        break;
        case PlayerRecruit.AuctionState.Roster:
        {
            bool bFavorite = auctionMgr.IsFavorite(info.playerID);
            auctionSceneUI.rosterUI.ApplyPlayerInfo(bFavorite, info, data);
        }
        break;
        }
    }

    public void ApplyRegistPlayerInfo(int uID, WeeklyPrice weeklyPrice)
    {
        // uID is a card unique ID looked up in cardMgr, not a player table ID. An unknown card
        // shows nothing.
        var info = cardMgr.FindCard(uID);
        if (info == null) return;
        
        auctionSceneUI.registUI.ApplyPlayerInfo(info, weeklyPrice);
    }
    #endregion

    #region REGIST
    private void OnClickRegistListItem(TradeRecordInfo info)
    {
        // Ignored unless the Regist tab is active. registUID is saved before the request so that
        // UnlockAndRegist and OnClickRegistBoxOpen later use the same card.
        if (currStat != PlayerRecruit.AuctionState.Regist) return;

        auctionMgr.registUID = info.uID;
        // The price request is skipped when IsChangeOtherScene returns true, but registUID has
        // already been updated.
        if(!TeamManage.App.Utility.IsChangeOtherScene())
            sceneProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(info.defInfo.playerID, info.defInfo.enchant, (byte)info.defInfo.breakValue);
    }

    public void AdjustRegistCount(int currCount, int maxCount)
    {
        auctionSceneUI.AdjustRegistCount(currCount, maxCount);
    }
    #endregion

    #region FAVORITE
    /// <summary>
    /// Adding is refused with a message once the favorite count is at its maximum. For an add, the
    /// notice shows before the duplicate check, so a player who is already a favorite gets the
    /// message but no ApplyFavoritePlayer call. A removal applies first and then shows its notice.
    /// </summary>
    private void OnClickFavorite(int playerID, bool isFavorite)
    {
        if (isFavorite) {
            if (auctionMgr.IsFavoriteCountMax()) {
                MessageUI.Active(933081);
                return;
            }
        }

        if (isFavorite) {
            PlayerData info = PlayerTBL.GetData(playerID);
            if (info != null) {
                MessageUI.Active(Manage.Utility.GetStringFormat(933131, info.name), 1f);
            }

            if (auctionMgr.IsFavorite(playerID))
                return;

            ApplyFavoritePlayer(playerID);
        } else {
            ApplyFavoritePlayer(playerID);

            PlayerData info = PlayerTBL.GetData(playerID);
            if (info != null) {
                MessageUI.Active(Manage.Utility.GetStringFormat(933132, info.name), 1f);
            }
        }
    }
    #endregion

    /// <summary>
    /// Redraws the active tab from auctionMgr data without sending a request. Hot, Regist and
    /// Record also update the record count label.
    /// </summary>
    public void Refresh()
    {
        switch (currStat) {
        case PlayerRecruit.AuctionState.Hot:
            auctionSceneUI.hotUI.Apply(auctionMgr.hotPlayerList);
            auctionSceneUI.SetRecordLabel((byte)auctionMgr.registCount, (byte)auctionMgr.registCountMax); break;
        case PlayerRecruit.AuctionState.Regist:
            auctionSceneUI.registUI.Refresh(cardMgr.GetNonRosterPlayers(), auctionMgr.registCount, auctionMgr.registCountMax);
            auctionSceneUI.SetRecordLabel((byte)auctionMgr.registCount, (byte)auctionMgr.registCountMax); break;
        case PlayerRecruit.AuctionState.Favorite:
            auctionSceneUI.favoriteUI.Apply(auctionMgr.favoriteInfo); break;
        case PlayerRecruit.AuctionState.Search:
            auctionSceneUI.searchUI.Refresh(auctionMgr.recruitInfo);
            break;
        case PlayerRecruit.AuctionState.Roster:
            auctionSceneUI.SetRosterTapName(auctionMgr.rosterRecruitInfo.selectedRoster);
            auctionSceneUI.rosterUI.Apply(auctionMgr.rosterRecruitInfo); break;
        case PlayerRecruit.AuctionState.Record:
            auctionSceneUI.recordUI.Apply(auctionMgr.tradeRecord.lstTradeRecord);
            auctionSceneUI.SetRecordLabel((byte)auctionMgr.registCount, (byte)auctionMgr.registCountMax); break;
        }
    }
    
    /// <summary>
    /// GoodsList 갱신
    /// </summary>
    public void RefreshGoodsList(int playerID)
    {
        // Re-requests the graph with enchant 1 and break value 0, replacing any enchant chosen
        // earlier in recruitSelectInfo.
        OnClickValueListItem(playerID);
    }
    
    /// <summary>
    /// Each case sets currStat before its request or redraw, so the results land on the new tab.
    /// Favorite with no stored IDs skips the request and calls Refresh. Regist and Search draw from
    /// local data and send nothing.
    /// </summary>
    public void ChangeState(PlayerRecruit.AuctionState stat)
    {
        switch (stat) {
        case PlayerRecruit.AuctionState.Hot:
            currStat = stat;
            sceneProtocol.OnSend_R_AUCTION_INITIAL_LIST();
            break;
        case PlayerRecruit.AuctionState.Regist:
            currStat = stat;
            auctionSceneUI.registUI.Apply(cardMgr.GetNonRosterPlayers());
            break;
        case PlayerRecruit.AuctionState.Favorite:
            currStat = stat;
            if (0 < auctionMgr.favoriteInfo.lstPlayerID.Count) {
                sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.favoriteInfo.lstPlayerID);
            } else {
                Refresh();
            }
            break;
        case PlayerRecruit.AuctionState.Search:
            currStat = stat;

            auctionSceneUI.searchUI.Apply(auctionMgr.searchInfo);
        break;
        case PlayerRecruit.AuctionState.Roster:
            currStat = stat;
            SetSelectedRoster();
            break;
        case PlayerRecruit.AuctionState.Record:
            currStat = stat;
            sceneProtocol.OnSend_R_AUCTION_HISTORY(); 
            break;
        }
    }
    
    /// <summary>
    /// Changing the type only searches again when a name is stored. It builds a fresh SearchInfo
    /// from that name and the new kind, and then goes through SetSearchResult, which resets the
    /// filters.
    /// </summary>
    private void OnClickPlayerType(int type)
    {
        auctionMgr.searchInfo.kind = type;
        auctionSceneUI.SetSelectedPlayerTypeName(type);

        //찾기 UI에서 contents 타입 변경될 때 1회 검색해 주
        if (!string.IsNullOrEmpty(auctionMgr.searchInfo.name)) {
            auctionSceneUI.OnTab(PlayerRecruit.AuctionState.Search);

            SearchInfo search = new SearchInfo();
            search.name = auctionMgr.searchInfo.name;
            search.kind = auctionMgr.searchInfo.kind;
            SetSearchResult(search);
        }
    }

    /// <summary>
    /// Clears the name box, the ID list, the stored name, the selection and every filter, then
    /// redraws the active tab.
    /// </summary>
    private void OnClickSearchClear()
    {
        auctionSceneUI.searchNameUI.ResetSearchName();
        auctionMgr.recruitInfo.ClearListPlayerID();
        auctionMgr.searchInfo.name = string.Empty;
        auctionMgr.searchInfo.lastSelectInfo = null;

        //필터 전체 초기화
        auctionMgr.filterTerms.ResetAll();

        Refresh();
    }

    private void OnClickSearchName(string name)
    {
        SearchInfo info = new SearchInfo();
        info.name = name;
        info.kind = auctionMgr.searchInfo.kind;
        SetSearchResult(info);
    }

    private void OnClickSearchDetail(SearchInfo info)
    {
        SetSearchResult(info);
    }

    private void OnClickSearch(int playerID, int type)
    {
        // The kind is set before SetSearchResult, which replaces it with the table's kind when the
        // player is found.
        auctionMgr.searchInfo.kind = type;
        auctionSceneUI.SetSelectedPlayerTypeName(type);

        SetSearchResult(playerID);
    }

    /// <summary>
    /// Single-player search: the ID list ends up holding only this player. The base price is
    /// requested even when the player table has no entry, and in that case the stored name and kind
    /// stay unchanged.
    /// </summary>
    private void SetSearchResult(int playerID)
    {
        auctionMgr.recruitInfo.ClearListPlayerID();
        auctionMgr.recruitInfo.lstPlayerID.Add(playerID);

        PlayerData data = PlayerTBL.GetData(playerID);
        if (data != null) {
            auctionMgr.searchInfo.name = data.name;
            auctionMgr.searchInfo.kind = data.kind;
            auctionSceneUI.searchNameUI.SetSearchName(data.name);
        }

        sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.recruitInfo.lstPlayerID);
    }

    /// <summary>
    /// Name and detail searches reset all filters first. OnFilterTerms instead searches with the
    /// terms it has just stored.
    /// </summary>
    private void SetSearchResult(SearchInfo info)
    {
        auctionMgr.filterTerms.ResetAll();

        OnSearchPlayer(info);
    }

    /// <summary>
    /// Searches locally through PlayerSearch with the info's filter. On failure it shows a message,
    /// re-enables the search button and sends nothing.
    /// </summary>
    private void OnSearchPlayer(SearchInfo info)
    {
        auctionMgr.recruitInfo.ClearListPlayerID();

        //선수 ID 검색
        IEnumerable<int> res = null;
        if (!PlayerSearch.Action(info.GetFilter(), out res)) {
            MessageUI.Active(933083, 3f);
            auctionSceneUI.searchNameUI.SetActiveSearchButton(true);
            return;
        }

        // The name is stored only after PlayerSearch succeeds, so a failed search keeps the
        // previous name.
        auctionMgr.searchInfo.name = info.name;
        auctionSceneUI.searchNameUI.SetSearchName(info.name);

        //결과 필터링 (최대 255개)
        auctionMgr.recruitInfo.ClearListPlayerID();        
        auctionMgr.recruitInfo.lstPlayerID = SetFilterTerms(res, auctionMgr.filterTerms);

        // No ID is left after the filter terms are applied: the same message is shown and no
        // request is sent.
        if (auctionMgr.recruitInfo.lstPlayerID.Count <= 0) {
            MessageUI.Active(933083, 3f);
            auctionSceneUI.searchNameUI.SetActiveSearchButton(true);
            return;
        }

        // Close is called only when the result is not empty. After an empty filtered result the
        // box is left as it is.
        AuctionPlayerFilterBoxUI.Close();
        sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.recruitInfo.lstPlayerID);
    }

    private void OpenFilterBox()
    {
        if (!auctionMgr.isValidFilter) {
            MessageUI.Active(933330); //설정된 필터가 없습니다. 옵션을 설정해주십시오.
            return;
        }

        // The Search tab is selected whether or not the box opened. The OK and reset callbacks are
        // attached only when Open returned a box.
        AuctionPlayerFilterBoxUI filterUI = AuctionPlayerFilterBoxUI.Open(auctionMgr.filterTerms);
        auctionSceneUI.OnTab(PlayerRecruit.AuctionState.Search);

        if (null != filterUI) {
            filterUI.onFilterOK = OnFilterTerms;
            filterUI.onFilterReset = OnFilterReset;
        }
    }

    /// <summary>
    /// Runs the search again from the stored searchInfo, with the new terms applied in
    /// SetFilterTerms.
    /// </summary>
    private void OnFilterTerms(PlayerFilterTerms terms)
    {
        auctionMgr.SetFilterTerms(terms);        

        OnSearchPlayer(auctionMgr.searchInfo);
    }

    /// <summary>
    /// Only clears the terms and redraws the box. No search runs until OK.
    /// </summary>
    private void OnFilterReset()
    {
        auctionMgr.filterTerms.ResetAll();

        AuctionPlayerFilterBoxUI.RefreshUI(auctionMgr.filterTerms);
    }

    /// <summary>
    /// Keeps IDs in the order PlayerSearch yields them and stops once 255 have passed IsSatisfy,
    /// e.g. 400 matches give the first 255. A null result gives an empty list.
    /// </summary>
    private List<int> SetFilterTerms(IEnumerable<int> res, PlayerFilterTerms terms)
    {
        List<int> arrless = new List<int>();
        if (res != null) {
            foreach (int iter in res) {
                if (terms.IsSatisfy(iter))
                    arrless.Add(iter);

                if (arrless.Count >= 255)
                    break;
            }
        }

        return arrless;
    }

    private void SetSelectedRoster()
    {
        // Draws the tab name and requests base prices for the current roster's ID list.
        auctionSceneUI.SetRosterTapName(auctionMgr.rosterRecruitInfo.selectedRoster);
        sceneProtocol.OnSend_R_AUCTION_BASEPRICE(auctionMgr.rosterRecruitInfo.lstPlayerID);
    }
    
    private void OnClickRoster(int roster)
    {
        // Selecting the roster that is already shown does nothing.
        if (auctionMgr.rosterRecruitInfo.selectedRoster == roster)
            return;

        // When SetRoster returns false, a purchase dialog offers the extension. A zero cash or
        // money cost is passed to it as -1.
        if (!auctionMgr.rosterRecruitInfo.SetRoster(roster)) {
            MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterAdd, NotiType.Notification, 925001, 925237, 0, 0,
                              (setInfo.RosterExtensionCost.rosterAddCash == 0 ? -1
                                                                              : setInfo.RosterExtensionCost.rosterAddCash),
                              (setInfo.RosterExtensionCost.rosterAddMoney == 0 ? -1
                                                                               : setInfo.RosterExtensionCost.rosterAddMoney));
        }
        else {
            SetSelectedRoster();
        }
    }

    private void OnMsgRosterAdd(MsgID id)
    {
        if (id == MsgID.Ok) {
            // Both currencies are checked before one more roster slot is bought, using the current
            // count plus one. A failed check returns without sending.
            if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, setInfo.RosterExtensionCost.rosterAddCash))
                return;

            if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, setInfo.RosterExtensionCost.rosterAddMoney))
                return;

            sceneProtocol.OnSend_R_ROSTER_PURCHASE(Singleton<RosterManager>.Inst.rosterCount + 1);
        }
    }

    private void OnClickRecruit(DefaultInfo info)
    {
        // The selection is stored before the dialog so OnClickRecruitCheck reads the same item's
        // price. If the player table has no entry, it is stored but no dialog opens.
        auctionMgr.recruitInfo.selectInfo = info;

        PlayerData playerData = PlayerTBL.GetData(info.playerID);
        if (playerData == null)
            return;

        string strContents = string.Empty;
        // The break-value text is used only when breakValue is above 0.
        if (0 < info.breakValue)
            strContents = string.Format(Manage.Utility.GetString(933208), Manage.Utility.GetPlayerSubYear(playerData.year), playerData.name, info.enchant, info.breakValue);
        else
            strContents = string.Format(Manage.Utility.GetString(933088), Manage.Utility.GetPlayerSubYear(playerData.year), playerData.name, info.enchant);

        MessageBoxUI.Open(MsgType.OkCancel,
                          OnClickRecruitCheck,
                          NotiType.Question,
                          Manage.Utility.GetString(933087),                          
                          strContents,
                          null, null, -1, info.price, -1, -1);
    }

    private void OnClickRecruitCheck(MsgID id)
    {
        if (id != MsgID.Ok) return;

        // Checks the point balance against the stored price. If there are not enough points, a
        // message shows and nothing is sent.
        if (userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < auctionMgr.recruitInfo.selectInfo.price) {
            MessageUI.Active(933089, 3f);
            return;
        }

        sceneProtocol.OnSend_R_AUCTION_BUY(auctionMgr.recruitInfo.selectInfo);        
    }

    private void OnClickRecruitRecord()
    {
        sceneProtocol.OnSend_R_AUCTION_BUY_HISTORY();
    }

    private void OnClickRecruitDetailBox(int playerID, int enchant, byte breakValue)
    {
        // Builds a new card object from the listing's ID, enchant and break value for the detail
        // box, instead of looking one up in cardMgr.
        PlayerBase info = PlayerFactory.BuildNewCard(playerID, enchant, breakValue);
        PlayerDetailBoxUI.Open(info, null, PlayerDetailBoxUI.Type.DefaltOnly);
    }

    private void OnClickRegistBoxOpen(bool isReregist)
    {
        // Re-registering uses the trade number of the record stored in registInfo.selectInfo. A
        // fresh registration checks registUID first.
        if (isReregist) {
            sceneProtocol.OnSend_R_AUCTION_REREGIST_INFO(auctionMgr.registInfo.selectInfo.defInfo.tradeNo);
        }
        else {
            if (IsRegistrable(auctionMgr.registUID))
                sceneProtocol.OnSend_R_AUCTION_REGIST_INFO(auctionMgr.registUID);
        }
    }

    private void OnClickRegist(int uID)
    {
        if (IsRegistrable(uID))
            sceneProtocol.OnSend_R_AUCTION_REGIST_INFO(uID);
    }
    
    private bool IsRegistrable(int uID)
    {
        // Checks run in the order lock, rental, training, and the first match stops.
        PlayerBase player = cardMgr.FindCard(uID);
        if(player == null) return false;

        if (player.isLock) {
            // A locked card opens a confirm dialog, and its OK path continues in UnlockAndRegist,
            // which sends auctionMgr.registUID.
            MessageBoxUI.Open(MsgType.OkCancel, UnlockAndRegist, NotiType.Question, 933117, 933115);
            return false;
        }

        if (player.isRentalCard) {
            MessageUI.Active(933116);
            return false;
        }

        if (player.isTraining) {
            MessageUI.Active(933121);  /* 훈련 장부 현황에 선수가 할당되어 등록이 불가능합니다. 해당 선수를 훈련 현황에서 제외하고 다시 시도해 주시기 바랍니다.  */
            return false;
        }

        return true;
    }
    private void UnlockAndRegist(MsgID id)
    {
        if(id == MsgID.Ok) {
            sceneProtocol.OnSend_R_AUCTION_REGIST_INFO(auctionMgr.registUID);            
        }
    }

    private void OnClickRegistRecord()
    {
        sceneProtocol.OnSend_R_AUCTION_REGIST_HISTORY();
    }

    private void OnClickAllRecive()
    {
        // The bulk receive popup opens only when existSoldOutRecord is set. Otherwise a plain
        // notice shows.
        if (auctionMgr.tradeRecord.existSoldOutRecord) {
            PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Auction_RecvAll, OnClickReceiveTop);
        }
        else {
            MessageBoxUI.Open(MsgType.Ok, 933196, null);
        }
    }

    //선수를 일괄 수령하기
    private void OnClickReceiveTop(MsgID id)
    {
        if (id == MsgID.Ok) {
            if (auctionMgr.tradeRecord.lstTradeRecord == null) return;

            List<long> lstTradeNo = new List<long>();

            // Collects SaleOk trades in list order, up to the Auction_RecvMaxCount value, and
            // skips null records. The list is sent even if it ends up empty.
            int maxCount = GameCommonTBL.GetData(GameCommonData.Auction_RecvMaxCount);
            foreach (var iter in auctionMgr.tradeRecord.lstTradeRecord) {
                if (iter != null) {
                    if (iter.stat == AuctionRegistState.SaleOk) {
                        lstTradeNo.Add(iter.defInfo.tradeNo);
                    }

                    if (lstTradeNo.Count >= maxCount)
                        break;
                }
                
            }

            sceneProtocol.OnSend_R_AUCTION_SOLD_RECV(lstTradeNo);
        }
    }

    //선수를 수령하기
    private void OnClickSuccess(long tradeNo)
    {
        // Finds the record by trade number and stores it in registInfo.selectInfo for the confirm
        // callback. An unknown trade number opens nothing.
        for (int i = 0; i < auctionMgr.tradeRecord.lstTradeRecord.Count; ++i) {
            var iter = auctionMgr.tradeRecord.lstTradeRecord[i];
            if (iter.defInfo.tradeNo == tradeNo) {
                auctionMgr.registInfo.selectInfo = iter;
                PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Auction_Recruit, OnSend_R_AUCTION_SOLD_RECV);
                return;
            }
        }
    }
    private void OnSend_R_AUCTION_SOLD_RECV(MsgID id)
    {
        if (id == MsgID.Ok) {
            List<long> lstTradeNo = new List<long>();
            // Sends a one-element list, using the same request as the bulk receive.
            lstTradeNo.Add(auctionMgr.registInfo.selectInfo.defInfo.tradeNo);
            sceneProtocol.OnSend_R_AUCTION_SOLD_RECV(lstTradeNo);
        }
    }

    //미판매 처리하기
    private void OnClickFail(long tradeNo)
    {
        // The dialog gets both follow-ups, each called with tradeNo: re-registering goes to
        // OnClickReregist and receiving the unsold player goes to
        // OnSend_R_AUCTION_SOLD_FAILED_RECV.
        AuctionRegistMessageBoxUI.Open(933076, 933036, 933077, tradeNo, OnClickReregist, OnSend_R_AUCTION_SOLD_FAILED_RECV);
    }

    private void OnSend_R_AUCTION_SOLD_FAILED_RECV(long tradeNo)
    {
        sceneProtocol.OnSend_R_AUCTION_SOLD_FAILED_RECV(tradeNo);
    }

    //재등록하기
    private void OnClickReregist(long tradeNo)
    {
        sceneProtocol.OnSend_R_AUCTION_REREGIST_INFO(tradeNo);
    }

    //이벤트 아이템 판매
    private void OnClickEventSell(long tradeNo)
    {
        PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Auction_EventSell, OnMsgEventSell);

        // The trade number is kept so that OnMsgEventSell sends the same trade after confirmation.
        eventSellTradeNo = tradeNo;

        // The info request goes out right after the popup opens. The sale itself is sent only on
        // confirmation.
        sceneProtocol.OnSend_R_AUCTION_EVENT_SELL_INFO(tradeNo);
    }

    private void OnMsgEventSell(MsgID id)
    {
        if (id == MsgID.Ok) {
            sceneProtocol.OnSend_R_AUCTION_EVENT_SELL(eventSellTradeNo);
        }        
    }

    private void OnClickRegistDetailBox(int uniqueID)
    {
        PlayerBase info = cardMgr.FindCard(uniqueID);
        if (info == null) return;

        // Unlike the recruit detail view, this shows an owned card found in cardMgr. Nothing opens
        // for an unknown ID.
        PlayerDetailBoxUI.Open(info, null, PlayerDetailBoxUI.Type.Defalut, 63);
    }
}
