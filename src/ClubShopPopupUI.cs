/*
 * Runs the club shop popup: it lists goods of the chosen category and sub-category, marks items
 * the member cannot buy, and routes purchases. Open asks GoodsManager to open the shop.
 * OnOpenSuccess then stores the category and sub-category, shows the popup, registers Refresh for
 * club shop refresh events, requests the list, and sets strings and the main bars. Refresh redraws
 * the tabs, the goods list and the club summary from curCategory and selSubCategory. A purchase
 * passes OnBuy's checks, opens a product box, and returns through OnItemBuy to PurchaseManager,
 * while OnClose restores the bars saved on opening.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class ClubShopPopupUI : UIBase
{
    [SerializeField]
    UIToggleGx[] toggle_Tabs;

    [SerializeField]
    SubTab[] toggle_SubTabs;

    [SerializeField]
    Unit.StringUIs unit_Strings;

    [SerializeField]
    Unit.ScrollViewUI unit_ScrollView;

    [SerializeField]
    ClubSimplyInfoUI ui_ClubSimpleInfo;

    [SerializeField]
    UILabel label_Empty;

    /// <summary>
    /// Result of IsBuyAuth. OK allows buying, NotClub marks a category outside the club shop, and
    /// the other values name the unmet requirement.
    /// </summary>
    enum BuyLimit
    {
        OK = 0, NotClub, Auth, Level, NotOccupied
    }

    /// <summary>
    /// Snapshot of the bottom bar taken when the popup opens, so OffMainBar can restore it.
    /// </summary>
    public struct MainBarState
    {
        public MainBottomUI.Type type;
        public bool state;
        public string root;
        public System.Action action;
    }

    /// <summary>
    /// A group of sub-category toggles for one main tab; only one group is shown at a time.
    /// </summary>
    [System.Serializable]
    public class SubTab
    {
        [SerializeField]
        GameObject gameObject;

        [SerializeField]
        UIToggleGx[] toggle_tab;

        /// <summary>
        /// Turns on the toggle at idx and turns every other one off; an idx outside the array
        /// leaves all of them off.
        /// </summary>
        public void Select (int idx)
        {
            if (toggle_tab == null) { return; }

            for (int i = 0; i < toggle_tab.Length; ++i)
            {
                toggle_tab[i].Set(i == idx);
            }
        }

        public void SetActive (bool bActive)
        {
            UIUtil.SetActive(gameObject, bActive);
        }
    }

    public class SetInfo
    {
        public int subCategory;
        public GoodsCategory openCategory = GoodsCategory.Club;
    }

    /// <summary>
    /// A null setInfo opens nothing. The popup is only created here. It becomes active and fills
    /// itself in OnOpenSuccess; OnOpenFailed only clears the waiting indicator.
    /// </summary>
    public static ClubShopPopupUI Open(SetInfo setInfo)
    {
        if (setInfo == null)
            return null;

        ClubShopPopupUI ui = MainUI.ActiveUI<ClubShopPopupUI>(UI.ClubShopPopupUI, 
            new UIResc("Club/BoxUI/ClubShopPopupUI"));
        if (null != ui)
        {
            Singleton<GoodsManager>.Inst.ShopOpen(
                new GoodsManager.OnOpen(ui.OnOpenSuccess)
                , new System.Action(ui.OnOpenFailed)
                , (int)setInfo.openCategory
                , setInfo.subCategory);
        }

        return ui;
    }

    /// <summary>
    /// A club level change can move items into or out of the Level limit, so the limits on listed
    /// items are re-evaluated along with the summary.
    /// </summary>
    public static void Refresh_Level()
    {
        ClubShopPopupUI ui = MainUI.GetUI<ClubShopPopupUI>(UI.ClubShopPopupUI);
        if (null != ui)
        {
            ui.RefreshSimpleInfo();
            ui.RefreshScrollView();
        }
    }

    /// <summary>
    /// Club points appear only in the summary, so the list is left as it is.
    /// </summary>
    public static void Refresh_CP ()
    {
        ClubShopPopupUI ui = MainUI.GetUI<ClubShopPopupUI>(UI.ClubShopPopupUI);
        if (null != ui)
        {
            ui.RefreshSimpleInfo();
        }
    }

    /// <summary>
    /// Re-adjusts every listed item that has this goods ID, using that item's own goods data.
    /// </summary>
    public static void Refresh_Goods(int goodsID)
    {
        ClubShopPopupUI ui = MainUI.GetUI<ClubShopPopupUI>(UI.ClubShopPopupUI);
        if (null != ui)
        {
            ui.RefreshGoods(goodsID);
        }
    }

    public static void Close()
    {
        ClubShopPopupUI _inst = MainUI.GetUI<ClubShopPopupUI>(UI.ClubShopPopupUI);
        if (null != _inst)
        {
            _inst.OnClose();
        }
    }

    GoodsManager goodsMgr { get { return Singleton<GoodsManager>.Inst; } }
    ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    /// <summary>
    /// Current main tab and sub-tab filter; a negative sub-category shows every item of the
    /// category.
    /// </summary>
    GoodsCategory curCategory = GoodsCategory.Club;
    int selSubCategory = -1;

    /// <summary>
    /// Filled by OnMainBar and consumed by OffMainBar.
    /// </summary>
    MainBarState prevMainBarState;

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void Apply()
    {
        ApplyStrings();
        Active_MainBar(true);
    }

    public void Refresh()
    {
        RefreshTab();
        ApplyScrollView();
        RefreshSimpleInfo();
    }

    /// <summary>
    /// Rebuilds the list from scratch for curCategory. Example: with selSubCategory 1, goods whose
    /// subCategory is 0 are skipped; with -1, all goods are listed. An empty or missing list hides
    /// the scroll view and shows the empty label instead.
    /// </summary>
    void ApplyScrollView()
    {
        if (unit_ScrollView == null) { return; }

        List<GoodsData> goodsList = goodsMgr.GetGoodsList(curCategory);

        if(goodsList == null || goodsList.Count <= 0)
        {
            ApplyEmpty(true);
            return;
        }

        ApplyEmpty(false);

        unit_ScrollView.RemoveAll();

        for (int i = 0; i < goodsList.Count; ++i )
        {
            GoodsData goodsData = goodsList[i];
            if(goodsData == null) { return; }

            if (0 <= selSubCategory && selSubCategory != goodsData.subCategory)
                continue;

            ElementShop item = unit_ScrollView.AddItem<ElementShop>();
            if (item == null) { return; }

            // ApplyElementShop 에서 상점을 거치지 않고 구입한 회원들을 위해 clubManager의 authlevel 정보로 한번 더 체크합니다.
            item.ApplyElementShop(goodsData);

            // 회원 제한 설정
            ApplyBuyLimit(item);

            item.onClick_ShopElement = OnBuy;
        }

        Reposition();
    }

    // 회원 구매 제한 체크
    void ApplyBuyLimit (ElementShop item)
    {
        if (item == null) { return; }

        // NotClub leaves the item's limit display untouched. Every other result sets it: a limit
        // shows its matching text, and OK hides the display.
        BuyLimit buyLimit = IsBuyAuth(item.goodsData, curCategory, clubMgr.myMemberInfo.authLevel);

        switch (buyLimit)
        {
            case BuyLimit.NotClub:
                return;

            case BuyLimit.Auth:
                item.SetClubLimitActive(true);
                item.SetClubLimitText(Manage.Utility.GetString(970374));
                break;

            case BuyLimit.Level:
                item.SetClubLimitActive(true);
                item.SetClubLimitText(Manage.Utility.GetStringFormat(970375, item.goodsData.clubLevel));
                break;

            case BuyLimit.NotOccupied:
                item.SetClubLimitActive(true);
                item.SetClubLimitText(Manage.Utility.GetString(970376));
                break;

            case BuyLimit.OK:
                item.SetClubLimitActive(false);
                break;
        }
    }

    /// <summary>
    /// Fills the fixed labels by their slot index in unit_Strings.
    /// </summary>
    void ApplyStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970071);   // 상점
        Unit.StringUIs.SetLabel(unit_Strings, 1, 936304);   // 구매
        Unit.StringUIs.SetLabel(unit_Strings, 2, 970357);   // 버프
        Unit.StringUIs.SetLabel(unit_Strings, 3, 936390);   // 아이템
        Unit.StringUIs.SetLabel(unit_Strings, 4, 970358);   // 점령
        Unit.StringUIs.SetLabel(unit_Strings, 5, 970359);   // 기간내에 모두 구매 가능합니다.
    }

    /// <summary>
    /// The scroll view and the empty label are always shown opposite to each other.
    /// </summary>
    void ApplyEmpty(bool bEmpty)
    {
        if (unit_ScrollView != null)
        {
            UIUtil.SetActive(unit_ScrollView, !bEmpty);
        }

        if (label_Empty != null)
        {
            UIUtil.SetActive(label_Empty, bEmpty);
        }
    }

    /// <summary>
    /// Only the Club, ClubItem and ClubOccupy categories map to tabs 0 to 2; any other category
    /// leaves the tabs and the sub-category as they are. For a mapped category the sub-category
    /// filter is reset to 0, so every refresh starts on the first sub-tab.
    /// </summary>
    void RefreshTab()
    {
        if (toggle_Tabs == null) { return; }

        int tab = -1;

        switch (curCategory)
        {
            case GoodsCategory.Club: tab = 0; break;
            case GoodsCategory.ClubItem: tab = 1; break;
            case GoodsCategory.ClubOccupy: tab = 2; break;
        }

        if (tab < 0) return;

        toggle_Tabs[tab].Set(true, true);

        selSubCategory = 0;

        RefreshSubTab();
    }

    /// <summary>
    /// Shows only the sub-tab group whose index matches the main tab and selects selSubCategory
    /// within it.
    /// </summary>
    void RefreshSubTab()
    {
        if (toggle_SubTabs == null) return;

        int tab = -1;

        switch (curCategory)
        {
            case GoodsCategory.Club: tab = 0; break;
            case GoodsCategory.ClubItem: tab = 1; break;
            case GoodsCategory.ClubOccupy: tab = 2; break;
        }

        for (int i = 0; i < toggle_SubTabs.Length; ++i)
        {
            toggle_SubTabs[i].SetActive(i == tab);
        }

        toggle_SubTabs[tab].Select(selSubCategory);
    }

    void Active_MainBar(bool active)
    {
        if (active) OnMainBar();
        else OffMainBar();
    }

    /// <summary>
    /// Saves the bottom bar's title, left-button action and type only if the bar is active. It then
    /// shows both bars two depths above this panel so they draw over the popup, with OnClose as the
    /// bottom bar's action.
    /// </summary>
    void OnMainBar()
    {
        prevMainBarState.state = MainBottomUI.main.isActive;
        if (MainBottomUI.main.isActive)
        {
            prevMainBarState.root = MainBottomUI.main.label_Title.text;
            prevMainBarState.action = MainBottomUI.main.LeftBtnAction;
            // A saved type of Main is stored as List; otherwise the bar's current type is saved.
            prevMainBarState.type = prevMainBarState.type == MainBottomUI.Type.Main ? MainBottomUI.Type.List : MainBottomUI.main.type;
        }

        MainTopUI.Active(true, base.GetComponent<UIPanel>().depth + 2);
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970283), OnClose, base.GetComponent<UIPanel>().depth + 2);
    }

    /// <summary>
    /// Restores the bars only if they were active when the popup opened; the top bar returns for
    /// any type except Main. The saved type is then reset to Default.
    /// </summary>
    void OffMainBar()
    {
        if (prevMainBarState.state)
        {
            MainTopUI.Active(prevMainBarState.type != MainBottomUI.Type.Main, -1);
            MainBottomUI.Active(prevMainBarState.type, prevMainBarState.root, prevMainBarState.action, -1, false);
            prevMainBarState.type = MainBottomUI.Type.Default;
        }
    }

    public void RefreshSimpleInfo ()
    {
        if (ui_ClubSimpleInfo != null)
        {
            ui_ClubSimpleInfo.Refresh();
        }
    }

    /// <summary>
    /// Re-applies buy limits to the items already listed without rebuilding them, and stops at the
    /// first missing item.
    /// </summary>
    public void RefreshScrollView ()
    {
        for (int i = 0; i < unit_ScrollView.Count; ++i)
        {
            ElementShop item = unit_ScrollView.FindItem<ElementShop>(i);
            if (item == null) { return; }

            ApplyBuyLimit(item);
        }
    }

    public void RefreshGoods(int goodsID)
    {
        for (int i = 0; i < unit_ScrollView.Count; ++i)
        {
            ElementShop item = unit_ScrollView.FindItem<ElementShop>(i);

            if (item == null) { continue; }

            if (item.goodsID != goodsID) { continue; }

            item.Adjust(item.goodsData);
        }
    }

    /// <summary>
    /// Checks run in this order: club membership limits, then purchase count or sale period, then
    /// the choice of product box. Each failing check shows its own message and stops.
    /// </summary>
    public void OnBuy(GoodsData goods)
    {
        if (goods == null) { return; }

        // 회원이 구매 가능한 상품인지 체크
        BuyLimit buyLimit = IsBuyAuth(goods, curCategory, clubMgr.myMemberInfo.authLevel);

        switch (buyLimit)
        {
            case BuyLimit.NotClub: return;

            case BuyLimit.Auth:
                MessageUI.Active(970240);
                return;

            case BuyLimit.Level:
                MessageUI.Active(970185);
                return;

            case BuyLimit.NotOccupied:
                MessageUI.Active(970377);
                return;

            default: break;
        }

        // 구매 가능 횟수 체크
        switch (goods.eventType)
        {
            // Example: limitCount 3 with limitNowCount 3 means the item is already sold out, so
            // the message shows and no box opens.
            case GoodsEventType.TotalCount:
            case GoodsEventType.PersonalCount:
                if (goods.limitNowCount >= goods.limitCount)
                {
                    MessageUI.Active(936350);
                    return;
                }
                break;

            case GoodsEventType.Period:
                if (goods.expireTimer.remainTime.TotalSeconds <= 0f)
                {
                    MessageUI.Active(936348);
                    return;
                }
                break;
        }

        // Package option products open the option box, and all others open the plain product box;
        // both report back through OnItemBuy.
        if (Manage.Utility.IsShopPackageOptionProduct(goods.itemUID))
        {
            ShopOptionProductBoxUI uiBox = ShopOptionProductBoxUI.Open(goods);
            if (uiBox != null)
            {
                uiBox.onClickBuy = OnItemBuy;
            }
        }
        else
        {
            ShopProductUI uiBox = ShopProductUI.Open(goods);
            if (uiBox != null)
            {
                uiBox.onClickBuy = OnItemBuy;
            }
        }
    }

    /// <summary>
    /// Unregisters the refresh callback and restores the main bars before hiding. It then raises
    /// the shop-close refresh and removes the Shop registration.
    /// </summary>
    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        RefreshUI.Remove("ClubShopRefresh");

        Active_MainBar(false);

        SetActive(false);

        RefreshUI.Action(RefreshType.Shop_Close);
        RefreshUI.Remove("Shop");
    }

    public void OnClubBuff()
    {
        OnChangeTab(GoodsCategory.Club);
    }

    public void OnPlayerPack()
    {
        OnChangeTab(GoodsCategory.ClubPlayerPack);
    }

    public void OnClubItem()
    {
        OnChangeTab(GoodsCategory.ClubItem);
    }

    public void OnClubOccupy()
    {
        OnChangeTab(GoodsCategory.ClubOccupy);
    }

    public void OnSubTab1()
    {
        OnChangeSubTab(0);
    }

    public void OnSubTab2()
    {
        OnChangeSubTab(1);
    }

    /// <summary>
    /// Only records the category and requests the list; nothing is redrawn here.
    /// </summary>
    void OnChangeTab (GoodsCategory category)
    {
        curCategory = category;
        ClubInterface.OnShopList(curCategory);
    }

    /// <summary>
    /// Re-filters the current list locally without another list request.
    /// </summary>
    void OnChangeSubTab (int subTab)
    {
        selSubCategory = subTab;
        RefreshSubTab();
        ApplyScrollView();
    }

    /// <summary>
    /// Clears the waiting indicator and takes the category and sub-category reported by the goods
    /// manager. Only then does it show the popup and register its refresh.
    /// </summary>
    void OnOpenSuccess (int openCategory, int subCategory)
    {
        WaitingUI.Active(false, true);

        curCategory = (GoodsCategory)openCategory;
        selSubCategory = subCategory;

        SetActive(true);

        RefreshUI.Register("ClubShopRefresh", RefreshType.Club_ShopRefresh, Refresh);

        ClubInterface.OnShopList(curCategory);
        Apply();
    }

    void OnOpenFailed()
    {
        WaitingUI.Active(false, true);
    }

    /// <summary>
    /// Directly and None skip the balance check. For other methods, the balance for the buy method
    /// is compared with the selected slot's sale price, but only when the selected slot index is 1
    /// or higher. For example, 800 club gold against a price of 1000 shows the not-enough message
    /// and stops. Otherwise PurchaseManager receives the member's authority level, and the product
    /// box closes.
    /// </summary>
    void OnItemBuy(GoodsData goods)
    {
        // 구매 비용 체크
        if (goods.buyMethod != GoodsBuyMethod.Directly && goods.buyMethod != GoodsBuyMethod.None)
        {
            long myMoney = GetMyMoney(goods.buyMethod);
            
            if(1 <= goods.selSlotIndex && myMoney < goods.slotData[goods.selSlotIndex].salePrice)
            {
                MessageUI.Active(936344, 1.5f);
                return;
            }
        }
        
        PurchaseManager.Purchase(goods, clubMgr.myMemberInfo.authLevel);
        ShopProductUI.Close();
    }

    /// <summary>
    /// Club buffs need the isModifyBuff authority, read from the club manager's member info, plus a
    /// club level at least equal to the goods' level; club level 4 against goods level 5 gives
    /// Level. Occupy goods need a stadium-holding emblem. Player packs and items have no limit, and
    /// any other category gives NotClub.
    /// </summary>
    BuyLimit IsBuyAuth(GoodsData goods, GoodsCategory category, ClubMemberLevel authLevel)
    {
        switch (category)
        {
            case GoodsCategory.Club:
                bool bAuth = ClubAuthorityTBL.IsAuthority
                    ((int)clubMgr.myMemberInfo.authLevel, ClubAuthority.isModifyBuff);
                if(!bAuth)
                {
                    return BuyLimit.Auth;
                }

                if (clubMgr.clubBase.level < goods.clubLevel)
                {
                    return BuyLimit.Level;
                }
                break;

            case GoodsCategory.ClubPlayerPack:
            case GoodsCategory.ClubItem:
                break;

            case GoodsCategory.ClubOccupy:

                if (!clubMgr.clubEmblem.isStadium)
                {
                    return BuyLimit.NotOccupied;
                }
                break;

            default:
                return BuyLimit.NotClub;
        }

        return BuyLimit.OK;
    }

    /// <summary>
    /// Lays out the items, then scrolls back to the start.
    /// </summary>
    public void Reposition()
    {
        if (unit_ScrollView == null) { return; }

        unit_ScrollView.Reposition();
        unit_ScrollView.ResetPosition();
    }

    /// <summary>
    /// ClubGold draws on the club's points, and the other methods draw on the player's own money;
    /// unknown methods count as 0.
    /// </summary>
    long GetMyMoney(GoodsBuyMethod buyMethod)
    {
        switch (buyMethod)
        {
            case GoodsBuyMethod.Gold: return userBase.GetMoney(E_GAME_MONEY.eGM_POINT);
            case GoodsBuyMethod.Diamond: return userBase.GetMoney(E_GAME_MONEY.eGM_CASH);
            case GoodsBuyMethod.Mileage: return userBase.GetMoney(E_GAME_MONEY.eGM_MILEAGE);
            case GoodsBuyMethod.ClubGold: return clubMgr.clubBase.clubPoint;
        }

        return 0;
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}
