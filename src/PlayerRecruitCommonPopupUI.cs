/*
 * Runs one shared confirmation popup for auction, scout and player-piece recruiting, with a layout
 * chosen by Type. Open or Refresh activates the instance. Apply hides every content group, sets
 * the button texts and fills only the groups the type needs from the managers' current selections.
 * Buttons report Ok or Cancel through a callback that fires once. For the two effect types, the
 * first button plays the card effect and starts a 1.15 second timer, and Update sends Ok when it
 * runs out. Close, cancel and Shuts do nothing while the timer runs.
 */
using UnityEngine;
using Manage;

/// <summary>
/// 영입 공통 팝업.
/// </summary>
public class PlayerRecruitCommonPopupUI : UIBase
{
    #region enumerator members
    public enum Type
    {
        Auction_Regist, Auction_Recruit, Auction_RecvAll, Auction_EventSell, 
        Scout_Confirm,
        PlayerPiece_Exchange, 
    }
    #endregion

    #region property references
    [SerializeField] PRCardFrontGroupUI     uiCardFrontGroup;                   // 카드 앞면 정보.
    [SerializeField] PRCardComboGroupUI     uiCardComboGroup;                   // 카드 & 거래정보.
    [SerializeField] PRDealOnlyGroupUI      uiDealOnlyGroup;                    // 거래(판매) 정보만.
    [SerializeField] PRBottomDescOnlyGroupUI  uiBottomDescOnlyGroup;            // 하단 설명만.
    [SerializeField] PRBottomComboGroupUI   uiBottomComboGroup;                 // 하단 비용정보.

    [SerializeField] GameObject             go_1stBtn;
    [SerializeField] GameObject             go_2ndBtn;
    #endregion

    #region property & field members
    SmallBoxBaseFrameUI                     uiBoxFrame;                         // 프레임.
    /// <summary>
    /// Cleared before each call, so a result is delivered at most once per assignment.
    /// </summary>
    dgMsgInvoke                             onMessage { get; set; }             // 결과 콜백.

    /// <summary>
    /// Apply sets this only for Scout_Confirm and PlayerPiece_Exchange.
    /// </summary>
    bool                                    isEffectPopup;                      // 효과 팝업여부.
    CustomTimer                             effAniTimer;                        // 효과 처리 타이머.
    Type                                    currType;                           // 현재 팝업 타입.

    AuctionManager                          auctionMgr { get { return Singleton<AuctionManager>.Inst; } }
    ScoutManager                            scoutMgr { get { return Singleton<ScoutManager>.Inst; } }
    PlayerPieceManager                      playerPieceMgr { get { return Singleton<PlayerPieceManager>.Inst; } }
    #endregion

    #region static methods
    /// <summary>
    /// Apply runs before the callback is stored and does not touch onMessage, so the callback
    /// passed here replaces any earlier one. Empty button texts fall back to default strings in
    /// SetButtonText.
    /// </summary>
    public static PlayerRecruitCommonPopupUI Open(Type type, dgMsgInvoke onMsg = null, string btn1Text = "", string btn2Text = "")
    {
        PlayerRecruitCommonPopupUI popup = MainUI.ActiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI, new UIResc("PlayerRecruit/PlayerRecruitCommonPopupUI"), true, false);
        if (null != popup)
        {
            popup.Apply(type, btn1Text, btn2Text);
            popup.onMessage = onMsg;
        }
        return popup;
    }
    /// <summary>
    /// For Auction_EventSell, Apply only sets the title, so Refresh(info) supplies the content. No
    /// callback is assigned here, so any earlier one stays in place.
    /// </summary>
    public static PlayerRecruitCommonPopupUI Refresh(Type type, Auction.EventSellInfo info)
    {
        PlayerRecruitCommonPopupUI popup = MainUI.ActiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI, new UIResc("PlayerRecruit/PlayerRecruitCommonPopupUI"), true, false);
        if (null != popup)
        {
            popup.Apply(type, string.Empty, string.Empty);
            popup.Refresh(info);
        }
        return popup;
    }
    public static void Close()
    {
        MainUI.InactiveUI<PlayerRecruitCommonPopupUI>(UI.PlayerRecruitCommonPopupUI);
    }
    #endregion

    #region system & instance methods
    public override void Init()
    {
        base.Init();

        if (null != this.uiCardFrontGroup) { this.uiCardFrontGroup.Init(); }
        if (null != this.uiCardComboGroup) { this.uiCardComboGroup.Init(); }
        if (null != this.uiDealOnlyGroup) { this.uiDealOnlyGroup.Init(); }
        if (null != this.uiBottomDescOnlyGroup) { this.uiBottomDescOnlyGroup.Init(); }
        if (null != this.uiBottomComboGroup) { this.uiBottomComboGroup.Init(); }

        this.isEffectPopup = false;
        this.effAniTimer = new CustomTimer();
        this.onMessage = null;

        // The frame may be missing, in which case SetTitle does nothing.
        this.uiBoxFrame = this.gameObject.GetComponent<SmallBoxBaseFrameUI>();
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override bool Shuts()
    {
        // While the effect timer runs, this returns true without closing, so the animation can
        // finish and Update can send Ok.
        if (this.effAniTimer.Active) { return true; }

        this.OnClose();
        
        return true;
    }
    public void Update()
    {
        if (this.isEffectPopup && this.effAniTimer.Active)
        {
            // Example: at 60 frames per second the 1.15 second timer runs out after about 69
            // frames. Active is cleared before Ok is sent, so Ok goes out once.
            this.effAniTimer.Time -= Time.deltaTime;
            if (this.effAniTimer.Time <= 0.0f) 
            { 
                this.effAniTimer.Active = false; 
                this.OnMessage(MsgID.Ok); 
            }
        }
    }
    #endregion

    #region method functions
    // 버튼 이벤트.
    public void OnClose()
    {
        // Closing drops the callback without calling it, so whoever opened the popup gets no
        // result.
        if (this.effAniTimer.Active) { return; }

        AppSound.PlayUISound(UIEffectSound.Cancel);
        this.isEffectPopup = false;
        this.onMessage = null;
        this.SetActive(false);
    }
    public void OnClick1stBtn()
    {
        // On an effect popup, the first click starts the animation and timer and later clicks are
        // ignored until it ends; Ok then comes from Update. Other popups send Ok at once.
        if (this.isEffectPopup)
        {
            if(false == this.effAniTimer.Active)
            {
                AppSound.PlayUISound(UIEffectSound.Ok);
                this.ActiveAnimation();
                this.effAniTimer.Active = true;
                this.effAniTimer.Time = 1.15f;
            }
        }
        else { AppSound.PlayUISound(UIEffectSound.Ok); this.OnMessage(MsgID.Ok); }
    }
    public void OnClick2ndBtn()
    {
        if (this.effAniTimer.Active) { return; }

        AppSound.PlayUISound(UIEffectSound.Cancel);
        this.OnMessage(MsgID.Cancel);
    }
    public void OnBreak() 
    {
        // Sends Ok for an active first button and Cancel for an active second one. With both
        // active, Ok goes first, and because OnMessage clears the callback, the Cancel call finds
        // none.
        if (null != this.go_1stBtn && this.go_1stBtn.activeSelf) { this.OnMessage(MsgID.Ok); }
        if (null != this.go_2ndBtn && this.go_2ndBtn.activeSelf) { this.OnMessage(MsgID.Cancel); }
    }

    // 팝업 제어.
    void OnMessage(MsgID msgID)
    {
        this.SetActive(false);
        // The callback is copied and cleared before it is called. A callback that reopens the
        // popup through Open therefore keeps the new callback it installs, and a repeated
        // OnMessage cannot deliver the result again.
        if (null != onMessage) { dgMsgInvoke copy = onMessage; onMessage = null; copy(msgID); }
    }
    void ResetGroupUI()
    {
        this.uiCardFrontGroup.SetActive(false);
        this.uiCardComboGroup.SetActive(false);
        this.uiDealOnlyGroup.SetActive(false);
        this.uiBottomComboGroup.SetActive(false);
        this.uiBottomDescOnlyGroup.SetActive(false);
    }
    void SetButtonText(string btn1Text, string btn2Text)
    {
        // Only active buttons are relabelled, and an empty text falls back to string 900081 or
        // 900082. The first button's label is any child UILabel; the second is found by the child
        // name Label.
        if (null != this.go_1stBtn && this.go_1stBtn.activeSelf)
        {
            UILabel label_btn1 = GameObjectUtil.FindChildInComponent<UILabel>(this.go_1stBtn.transform);
            if (string.IsNullOrEmpty(btn1Text)) { btn1Text = Utility.GetString(900081); }
            if (null != label_btn1 && false == string.IsNullOrEmpty(btn1Text))
            {
                label_btn1.text = btn1Text;
            }
        }
        if (null != this.go_2ndBtn && this.go_2ndBtn.activeSelf)
        {
            UILabel label_btn2 = GameObjectUtil.FindChildComponentByName<UILabel>(
                this.go_2ndBtn.transform, "Label");
            if (string.IsNullOrEmpty(btn2Text)) { btn2Text = Utility.GetString(900082); }
            if (null != label_btn2 && false == string.IsNullOrEmpty(btn2Text))
            {
                label_btn2.text = btn2Text;
            }
        }
    }

    // 그룹UI 별 정보셋팅.
    // 설정 요청.
    void Apply(Type type, string btn1Text = "", string btn2Text = "")
    {
        // isEffectPopup is reset here and set again only for effect types.
        this.isEffectPopup = false;
        this.currType = type;
        this.ResetGroupUI();
        this.SetButtonText(btn1Text, btn2Text);

        // Auction_EventSell has no content setter here, so its groups stay hidden until Refresh
        // fills them.
        switch (type)
        {
            case Type.Auction_Regist: this.SetTitle(933020); this.SetAuctionRegistInfo(); break;
            case Type.Auction_Recruit: this.SetTitle(933034); this.SetAuctionRecruitInfo(); break;
            case Type.Auction_RecvAll: this.SetTitle(933026); this.SetAuctionRecvAllInfo(); break;
            case Type.Auction_EventSell: this.SetTitle(933139); break;
            case Type.Scout_Confirm: this.SetTitle(933164); this.SetScoutConfirmInfo(); this.isEffectPopup = true; break;
            case Type.PlayerPiece_Exchange: this.SetTitle(928018); this.SetPlayerPieceExchangeInfo(); this.isEffectPopup = true; break;
        }
    }
    // 갱신 요청.
    void Refresh(Auction.EventSellInfo info)
    {
        this.SetAuctionEventSell(info);
    }

    // 정보셋팅 모음.
    void SetTitle(int stringID) { if (null != this.uiBoxFrame) { this.uiBoxFrame.Title.text = Utility.GetString(stringID); } }

    void SetAuctionRegistInfo()
    {
        // Uses the auction manager's selected record. With none selected, the popup shows only its
        // title and buttons.
        var info = auctionMgr.registInfo.selectInfo;
        if (null == info) { return; }

        this.uiCardComboGroup.SetActive(true);
        this.uiCardComboGroup.SetComboInfo(info, true);
        this.uiBottomComboGroup.SetActive(true);
        PlayerBase player = PlayerFactory.BuildNewCard(info.defInfo.playerID);
        // The charge shown at the bottom comes from the card kind and the price the user entered.
        long chageValue = MarketCommonPriceTBL.GetChargePrice(player.cardKind, info.userPrice);
        this.uiBottomComboGroup.SetComboGroupInfo(1, chageValue, Utility.GetString(933019));
    }
    void SetAuctionRecruitInfo()
    {
        var info = auctionMgr.registInfo.selectInfo;
        var auction = auctionMgr.lobbyInfo;
        if (null == info || null == auction) { return; }

        this.uiCardComboGroup.SetActive(true);
        this.uiCardComboGroup.SetComboInfo(info, false);
        this.uiBottomDescOnlyGroup.SetActive(true);
        this.uiBottomDescOnlyGroup.SetDesc(Utility.GetString(933024));
    }
    void SetAuctionRecvAllInfo()
    {
        var list = auctionMgr.tradeRecord.lstTradeRecord;
        var auction = auctionMgr.lobbyInfo;
        if (null == list || null == auction) { return; }

        // count is the number of SaleOk records and is formatted into the bottom description; the
        // deal panel sums the same records itself.
        int count = 0;
        long totalCost = 0;

        foreach (var info in list)
        {
            if (Auction.AuctionRegistState.SaleOk == info.stat)
            {
                totalCost += info.defInfo.price;
                count += 1;
            }
        }

        this.uiDealOnlyGroup.SetActive(true);
        this.uiDealOnlyGroup.SetDealInfo(list);
        this.uiBottomDescOnlyGroup.SetActive(true);
        this.uiBottomDescOnlyGroup.SetDesc(Utility.GetStringFormat(933032, count));
    }
    void SetAuctionEventSell(Auction.EventSellInfo info)
    {
        this.uiCardComboGroup.SetActive(true);
        this.uiCardComboGroup.SetComboInfo(info);
        this.uiBottomDescOnlyGroup.SetActive(true);
        this.uiBottomDescOnlyGroup.SetDesc(Utility.GetString(933144));
    }

    void SetScoutConfirmInfo()
    {
        // With no selected scout player the content groups stay hidden, yet the popup is still
        // marked as an effect popup by Apply.
        ScouterPlayer pInfo = scoutMgr.GetSelectedScoutPlayer();
        if (pInfo == null) { return; }
        this.uiCardFrontGroup.SetActive(true);
        this.uiCardFrontGroup.SetCardFrontInfo(pInfo.nPlayerID, pInfo.btEnchantValue, pInfo.btBreakValue);
        this.uiBottomComboGroup.SetActive(true);
        this.uiBottomComboGroup.SetComboGroupInfo(1, pInfo.nScoutCost, Utility.GetString(931019));
    }

    void SetPlayerPieceExchangeInfo()
    {
        PlayerPiece.PiecePlayerInfo pieceInfo = playerPieceMgr.GetSelectedPlayerPieceData();
        if(pieceInfo != null)
        {
            this.uiCardFrontGroup.SetActive(true);
            this.uiCardFrontGroup.SetCardFrontInfo(pieceInfo.playerUID, pieceInfo.enchant, pieceInfo.breakValue);
            this.uiBottomComboGroup.SetActive(true);
            // The bottom line shows the gold needed and a formatted count of needed pieces.
            this.uiBottomComboGroup.SetComboGroupInfo(1, pieceInfo.needGold, Utility.GetStringFormat(928011, pieceInfo.needPiece));
        }
    }

    // 효과 팝업 요청.
    void ActiveAnimation()
    {
        if (false == this.isEffectPopup) { return; }

        switch (this.currType)
        {
            // The auction types never reach this switch, since Apply does not mark them as effect
            // popups and the guard above returns first.
            case Type.Auction_Regist: case Type.Auction_Recruit: case Type.Auction_RecvAll: break;

            case Type.Scout_Confirm: case Type.PlayerPiece_Exchange: this.uiCardFrontGroup.ActiveCardEffect(); break;
        }
    }
    #endregion
}
