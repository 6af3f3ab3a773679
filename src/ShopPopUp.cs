/// <summary>
/// 상점창이 오픈 될 때 첫번째 TAP 및 Child TAP
/// 상점리스트 데이터 설정 후 UI로 연동
/// 결제 진행
/// </summary>
using Garlania.IAP;
using Manage;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens, fills and closes the in-game shop popup. The static Open checks that the scene allows the
/// shop, shows a waiting indicator and asks GoodsManager to open the shop. On success, OnOpen
/// builds a ShopPopUp bound to a ShopPopUpUI, which becomes Inst, and Setup wires the UI callbacks
/// and registers handlers under the "Shop" key, so server list and buy events rebuild or update the
/// rows. The selected main tab, the sub tab and ShopChildTapUI.currCategory decide which goods are
/// listed. A click on an item leads to agent requests, a free-goods confirmation, the offerwall, or
/// a detail dialog whose buy button goes to PurchaseManager; Close restores the saved main bar,
/// hides the UI, clears Inst and unregisters the "Shop" handlers.
/// </summary>
public class ShopPopUp
{
    /// 상점 TAP 관련 Index

    #region * ENUM
    public const int SUBCATEGORY_PACKAGE_0 = 0;
    public const int SUBCATEGORY_PACKAGE_1 = 1;

    /// <summary>
    /// Sub-category indices restart at 0 in each main category, so they are positions within one
    /// main tab and are not comparable across groups.
    /// </summary>
    public const int SUBCATEGORY_PLAYERPACK_0 = 0;
    public const int SUBCATEGORY_PLAYERPACK_1 = 1;

    public const int SUBCATEGORY_ITEM_0 = 0;
    public const int SUBCATEGORY_ITEM_1 = 1;

    public const int SUBCATEGORY_UNIFORM_0 = 0;
    public const int SUBCATEGORY_UNIFORM_1 = 1;
    public const int SUBCATEGORY_UNIFORM_2 = 2;
    public const int SUBCATEGORY_UNIFORM_3 = 3;
    public const int SUBCATEGORY_UNIFORM_4 = 4;
    public const int SUBCATEGORY_UNIFORM_5 = 5;


    public const int SUBCATEGORY_MILEAGE_0 = 0;
    public const int SUBCATEGORY_MILEAGE_1 = 1;

    public const int SUBCATEGORY_CHARGE_0 = 0;
    public const int SUBCATEGORY_CHARGE_1 = 1;
    #endregion
    /// <summary>
    /// Number of distinct subCategory values in the last non-empty list that CheckSubTabActive
    /// scanned; an empty list leaves the previous count in place.
    /// </summary>
    public int selectSubCategoryCount = 0;
    #region * private members
    /// <summary>
    /// Starts at -1 so that the first OnClick_Toggle, even for index 0, gets past the same-tab
    /// check and sends a list request.
    /// </summary>
    public int selectMainTabIdx = -1;
    /// <summary>
    /// Set by the tab setup paths but overwritten by CheckSubTabActive on every Adjust.
    /// </summary>
    public int selectSubTabIdx = -1;

    /// <summary>
    /// Static, so it survives between popup instances: OnMainBar saves the bottom bar here when the
    /// shop opens and OffMainBar restores it when the shop closes.
    /// </summary>
    private static MainBarState prevMainBarState;

    /// <summary>
    /// Holds the free item between opening the confirmation dialog and the GetFreeGoods callback.
    /// </summary>
    private GoodsData tempFreeGoods = null;
    #endregion

    #region * property
    /// <summary>
    /// Set by Initialize and cleared by Close; the static wrappers below do nothing while it is
    /// null.
    /// </summary>
    public static ShopPopUp Inst { get; private set; }
    public ShopPopUpUI sceneUI { get; private set; }

    public GoodsManager goodsMgr
    {
        get { return Singleton<GoodsManager>.Inst; }
    }

    public UserBase userBase
    {
        get { return Singleton<UserBase>.Inst; }
    }

    /// <summary>
    /// The main tab index read as a GoodsCategory, so tab positions must match the enum's numeric
    /// values; this is the key for every list lookup and request.
    /// </summary>
    private GoodsCategory selGoodsCategory
    {
        get { return (GoodsCategory)selectMainTabIdx; }
    }
    #endregion

    #region * MonoBehaviour functions
    void OnDestroy()
    {
        Destroy();
    }
    #endregion

    #region * private clear functions
    /// <summary>
    /// Must run before Setup, because Setup does nothing while sceneUI is null.
    /// </summary>
    void Initialize(ShopPopUpUI ui)
    {
        sceneUI = ui;
        Inst = this;
        Singleton<GoodsManager>.Inst.Remain();
    }

    /// <summary>
    /// Callbacks are assigned before Setup_TapState because that call already triggers
    /// OnClick_Toggle and server requests.
    /// </summary>
    public void Setup(int mainTabIdx, int subTabIdx)
    {
        if (sceneUI != null)
        {
            sceneUI.onClick_Toggle = OnClick_Toggle;
            sceneUI.onClick_ToggleButton = OnClick_ToggleButton;
            sceneUI.onClick_ChildToggle = OnClick_ChildToggle;
            sceneUI.onClick_SelectShopList = OnClick_SelectShopList;
            sceneUI.onClick_UpdateAgent = OnClick_UpdateAgent;
            sceneUI.onClick_MonthlyPass = OnClick_MonthlyPass;
            sceneUI.onClick_ChainGoods  = OnClick_ChainGoods;
            sceneUI.onClick_MissionPackage = OnClick_MissionPackage;

            sceneUI.onClick_Close = Close;

            sceneUI.SetMonthlyInfo(Singleton<UserBase>.Inst.lstMonthlyData);

            Setup_TapState(mainTabIdx, subTabIdx);

            Active_MainBar(true);

            // A list response triggers both Adjust, which updates rows and sub tabs, and
            // DisplayShopList, which rebuilds the rows.
            RefreshUI.Register("Shop", RefreshType.Shop_ReqeustList, Adjust);
            // selGoodsCategory is evaluated here, after Setup_TapState has set the main tab, so a
            // purchase re-requests the list of the category selected at setup time.
            RefreshUI.Register("Shop", RefreshType.Shop_Buy, OnSend_R_SHOP_LIST, selGoodsCategory);
            RefreshUI.Register("Shop", RefreshType.Shop_ReqeustList, DisplayShopList);
            RefreshUI.Register("Shop", RefreshType.SpacialBanner_Close, RefreshSpacialShop);     
        }
    }

    /// <summary>
    /// Chain, Monthly and MissionPackage send their own request but select main tab 0, whose list
    /// is then requested. Any other category selects its own tab and also sends a chain list check,
    /// unless isTodayDisable is already set.
    /// </summary>
    void Setup_TapState(int mainTabIdx, int subTabIdx)
    {
        switch((GoodsCategory)mainTabIdx)
        {
            case GoodsCategory.Chain:
                ///서버에서 어떤 체인상품 보여줄지 판단
                ChainGoodsBoxUI.isCheckTodayDisable = false;
                Singleton<DataGlobalProtocol>.Inst.OnSend_N_SHOP_CHAIN_LIST();
                sceneUI.SetToggleState(0);
                selectSubTabIdx = subTabIdx;
                OnClick_Toggle(0);
                break;
            case GoodsCategory.Monthly:
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_MONTHLY_LIST();
                sceneUI.SetToggleState(0);
                selectSubTabIdx = subTabIdx;
                OnClick_Toggle(0);
                break;
            case GoodsCategory.MissionPackage:
                // The mission list is requested only when SHOPDIRECT_ON_OFF equals 1; the same
                // gate applies in OnClick_MissionPackage.
                if (GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF) == 1)
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_MISSION_LIST();
                sceneUI.SetToggleState(0);
                selectSubTabIdx = subTabIdx;
                OnClick_Toggle(0);
                break;
            default:
                sceneUI.SetToggleState(mainTabIdx);
                selectSubTabIdx = subTabIdx;
                OnClick_Toggle(mainTabIdx);
                //팝업 열때 조건에 상관없이 on off 판단 먼저
                if (!ChainGoodsBoxUI.isTodayDisable)
                {
                    ChainGoodsBoxUI.isCheckTodayDisable = true;                    
                    Singleton<DataGlobalProtocol>.Inst.OnSend_N_SHOP_CHAIN_LIST();
                }
                break;
        }
    }

    /// <summary>
    /// OnClick_Toggle ignores the current main index, so asking for the same main tab with another
    /// sub index only stores selectSubTabIdx and sends no request.
    /// </summary>
    void ChangeCategory(int mainTabIdx, int subTabIdx)
    {
        sceneUI.SetToggleState(mainTabIdx);
        selectSubTabIdx = subTabIdx;
        OnClick_Toggle(mainTabIdx);
    }

    /// <summary>
    /// Clearing sceneUI makes the null-guarded methods return early, and MainUI.CleanUIs runs only
    /// on the first call.
    /// </summary>
    void Destroy()
    {
        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }
    #endregion

    #region * public functions(shop list)

    // 탭 클릭 시
    public void DisplayShopList()
    {
        if (null == sceneUI)
            return;

        if (!sceneUI.isActive)
            UIUtil.SetActive(sceneUI);

        RefreshMileage();
        SetMileageResetDay();
        
        // Rows are rebuilt from scratch on every call; shopItemCount counts every row added,
        // including the CPI and dummy rows, and zero shows the empty-list text.
        sceneUI.Clear_ShopList();

        List<GoodsData> goodsList = goodsMgr.GetGoodsList(selGoodsCategory);

        int shopItemCount = 0;

        //cpi 상품
        if (Config.isCYVERA && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (selGoodsCategory == GoodsCategory.Charge)
            {
                bool bCPIState = false;
                // The CPI row appears only on CYVERA iPhone builds, on the Charge tab, when
                // CPI_ON_OFF is 1 and the offerwall reports it is available.
                int nEventCPI = GameCommonTBL.GetData(GameCommonData.CPI_ON_OFF);
                if (nEventCPI == 1)
                {
                    bCPIState = Singleton<ServiceModule>.Inst.GetOfferwallState();
                }
              
                if (bCPIState)
                {
                    sceneUI.SetCPIShopItem();
                    shopItemCount++;
                }                   
            }
         }
        if (goodsList != null)
        {
            // The dummy row is added only for the category whose numeric value is 0 and when
            // nextOverall is positive; for example, nextOverall 3 shows "3" along with the list
            // count.
            if(0 < goodsMgr.nextOverall && 0 == (int)selGoodsCategory)
            {
                sceneUI.AddDummyList(goodsMgr.nextOverall.ToString(), goodsList.Count);
                ++shopItemCount;
            }

            foreach (var goods in goodsList)
            {
                //툴팁 display
                Adjust_FreeNoticeState(goods);

                // The free notice above is set before this filter, so goods on other child tabs
                // and expired period goods still update the notices. A currCategory of -1 means no
                // child filter.
                if (ShopChildTapUI.currCategory != -1)
                {
                    if (ShopChildTapUI.currCategory != goods.subCategory)
                        continue;
                }

                // Period goods with no time left are hidden; for example, a remaining time of -5
                // seconds skips the item.
                if (goods.eventType == GoodsEventType.Period)
                {
                    if (goods.expireTimer.remainTime.TotalSeconds <= 0)
                        continue;
                }
                sceneUI.AddShopList(goods);
                ++shopItemCount;
            }
        }
        sceneUI.ActiveEmptyListText(shopItemCount == 0 ? true : false);
        sceneUI.RePositionScrollView();
    }

    // 데이터 갱신 시
    public void Adjust()
    {
        if (null == sceneUI)
            return;

        RefreshMileage();
        SetMileageResetDay();

        if (!sceneUI.isActive)
            UIUtil.SetActive(sceneUI);
        
        // Existing rows are updated in place, restricted to the current child tab when one is set.
        List<GoodsData> goodsList = goodsMgr.GetGoodsList(selGoodsCategory);
        if (0 < goodsList.Count)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (ShopChildTapUI.currCategory != -1)
                {
                    if (ShopChildTapUI.currCategory != goodsList[i].subCategory)
                        continue;
                }
                Adjust(goodsList[i]);
            }
        }       

        // CheckSubTabActive ends with OnClick_ChildToggle, so every Adjust also rebuilds the list
        // through DisplayShopList.
        CheckSubTabActive(goodsList);
    }

    public void Adjust(GoodsData goodsData)
    {
        if (null != sceneUI)
            sceneUI.AdjustShopList(goodsData);
    }

    public void Adjust_MonthlyPassState()
    {
          sceneUI.SetMonthlyInfo(userBase.lstMonthlyData);
    }

    public void RefreshMileage()
    {
        sceneUI.SetMileage(userBase.GetMoney(E_GAME_MONEY.eGM_MILEAGE));
    }

    void SetMileageResetDay()
    {
        // Looks up the reset row for the local current year and month; if there is no row, the UI
        // keeps whatever it showed before.
        MileageResetData d = MileageResetTBL.GetData(System.DateTime.Now.Year, System.DateTime.Now.Month);

        if (d != null)
        {
            sceneUI.SetMieageReset(d);
        }
    }

    public void CheckEventGoods(int goodsID)
    {
        // Updates the row only if it is on screen, but the free notice is updated even when it is
        // not.
        GoodsData data = goodsMgr.GetGoodsData(goodsID);

        if (data == null)
            return;

        ElementShop item = sceneUI.GetGoodsObj(data.goodsID);

        if (null != item)
        {
            item.Adjust(data);
        }

        Adjust_FreeNoticeState(data);
    }

    /// <summary>
    /// Only goods in the Chain category refresh the chain box; unknown IDs and other categories are
    /// ignored.
    /// </summary>
    public void CheckChainGoods(int goodsID)
    {
        GoodsData data = goodsMgr.GetGoodsData(goodsID);

        if (data == null)
            return;

        //이벤트 상자 형식으로 보여주는 상품
        if (data.category == GoodsCategory.Chain)
        {
            ChainGoodsBoxUI.Refresh();
        }
    }

    /// <summary>
    /// The first loop sets bSubTabActive as soon as two subCategory values differ; for [1,1,2] it
    /// stops at the third item. The second loop counts distinct values, so [1,1,2] gives a count of
    /// 2.
    /// </summary>
    void CheckSubTabActive(List<GoodsData> goodsList)
    {
        bool bSubTabActive = false;

        int subCategory = -1;
        if (0 < goodsList.Count)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                if( subCategory == -1)
                {
                    subCategory = goodsList[i].subCategory;
                }
                else
                {
                    if( subCategory != goodsList[i].subCategory)
                    {
                        bSubTabActive = true;
                        break;
                    }
                }                
            }

            List<int> saveSubCategory = new List<int>();
            for (int i = 0; i < goodsList.Count; i++)
            {
                bool bSaveCheck = false;
                for(int j=0; j<saveSubCategory.Count; j++)
                {
                    if(goodsList[i].subCategory == saveSubCategory[j])
                    {
                        bSaveCheck = true;
                        break;
                    }
                }
                if( !bSaveCheck)
                {
                    saveSubCategory.Add(goodsList[i].subCategory);
                }
            }
            selectSubCategoryCount = saveSubCategory.Count;
        }    
                
        // 서브탭이 있고 goodsMgr의 값으 존재하면 goodsMgr의값으로 설정
        // 서브탭이 있지만 goosdMgr의 값이 없거나, 서브탭이 존재하지않을 때 0으로 설정
        var _subCategory = bSubTabActive && 0 < goodsMgr.subCategory ? goodsMgr.subCategory : 0;
        
        selectSubTabIdx = _subCategory;

        sceneUI.Active_ChildTap(selGoodsCategory, selectSubTabIdx);
      
        sceneUI.SetActiveSubCategoryGroup(selGoodsCategory, _subCategory, bSubTabActive, selectSubCategoryCount);
        // Selecting the child tab also rebuilds the list through DisplayShopList.
        OnClick_ChildToggle(_subCategory);

        // Without sub tabs the special banner is loaded fresh from BannerManager for the main
        // shop; with sub tabs the UI only refreshes the banner it already shows.
        if (!bSubTabActive)
            Adjust_SpacialShopUI();
        else
            RefreshSpacialShop();
    }

    public void Adjust_SpacialShopUI()
    {        
        BannerSpacialData data = null;
        Singleton<BannerManager>.Inst.GetSpacialBannerData(BannerSpacialData.E_BANNER_TYPE.E_MAIN_SHOP, out data);
        sceneUI.SetSpacialShop(data);
    }

    void RefreshSpacialShop()
    {        
        sceneUI.RefreshSpacialShop();
    }
    #endregion

    #region * public functions(button)
    // Toggle영역 - 상점 TAP 클릭
    public void OnClick_Toggle(int nIndex)
    {
        // Selecting the current tab again sends no request; the list is drawn later by the
        // Shop_ReqeustList handlers that Setup registered.
        if (nIndex == selectMainTabIdx)
            return;

        selectMainTabIdx = nIndex;
        sceneUI.SetShopSceneState(ShopPopUpUI.ShopSceneToggleState.Shop);

        OnSend_R_SHOP_LIST(selGoodsCategory);
    }

    void OnSend_R_SHOP_LIST(GoodsCategory category)
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_LIST(category);
    }

    public void OnClick_ToggleButton(int nIndex)
    {
        // Any nonzero index goes back to tab 0; index 0 shows the charge view on toggle 6.
        if (nIndex == 0)    // 충전 상품 정보 보기
        {
            sceneUI.SetToggleCharge(true);
            sceneUI.OnClick_Toggle_6();
            sceneUI.SetToggleState(6);
        }
        else                // 상점으로 돌아가기
        {
            sceneUI.SetToggleCharge(false);
            sceneUI.OnClick_Toggle_0();
            sceneUI.SetToggleState(0);
        }
    }

    public void OnClick_ChildToggle(int nIndex)
    {
        sceneUI.SetChildCategoryState(selGoodsCategory, nIndex, selectSubCategoryCount);
        DisplayShopList();
    }

    /// <summary>
    /// Agent updates are sent only while the goods are in the Ing state; other states are ignored.
    /// </summary>
    public void OnClick_UpdateAgent(GoodsData data, List<PlayerBase> list)
    {
        GoodsState state = data.goodsState;
        if (state == GoodsState.Ing)
        {
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_AGENT_UPDATE(data.goodsID, list);
        }
    }

    // 리스트 - 선수 및 아이템 리스트 클릭
    public void OnClick_SelectShopList(GoodsData data)
    {
        // Agent goods never reach the detail flow. None opens a confirmation showing the first
        // slot's sale count, and Ok sends the start request. Ing requests agent info, and any
        // other state does nothing.
        if (data.eventType == GoodsEventType.Agent)
        {
            switch (data.goodsState)
            {
                case GoodsState.None:
                    {
                        ItemTBLData item = Manage.Utility.GetItemData(data.itemUID);
                        // The dialog opens only when item data exists and the first slot is not
                        // null; otherwise the click has no effect.
                        if (item != null && data.slotData[0] != null)
                        {
                            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, data.itemUID, data.slotData[0].saleCount, MsgType.OkCancel, (msgID) =>
                            {
                                if (msgID == MsgID.Ok)
                                {
                                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_AGENT_START(data.goodsID);
                                }
                            }, NotiType.Notification, null, item != null ? Manage.Utility.GetString(item.itemDesc) : string.Empty);
                        }
                    }                    
                    break;
                case GoodsState.Ing:
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_AGENT_INFO(data.goodsID);
                    break;
            }
            return;
        }

        // 상품 상세
        tempFreeGoods = null;

        // tempFreeGoods was cleared above so only the item from this click can be claimed. On
        // CYVERA iPhone builds, FreeForce goods open the offerwall and close the shop.
        if (Config.isCYVERA && Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if (data.eventType == GoodsEventType.FreeForce)    //강제 cpi 광고
            {
                Singleton<ServiceModule>.Inst.ShowOfferwall();              
                Close();
                return;
            }
        }

        if (data.eventType == GoodsEventType.FreeLuxury || data.eventType == GoodsEventType.FreeNormal)
        {
            // The claim dialog opens only while the claim count is under the limit and the timer
            // has run out; for example, 0 of 1 claimed with 0 seconds left opens it. Otherwise the
            // item falls through to the normal detail dialog.
            if (data.limitNowCount < data.limitCount && data.expireTimer.totalSeconds <= 0)
            {
                tempFreeGoods = data;
                MessageBoxUI.Open(MsgType.OkCancel, GetFreeGoods, NotiType.Notification, 936324, 936358);
                return;
            }
        }

        // Both dialog types send their buy action to OnClick_Buy.
        if (Manage.Utility.IsShopPackageOptionProduct(data.itemUID))
        {
            ShopOptionProductBoxUI ui = ShopOptionProductBoxUI.Open(data);

            if (ui != null)
            {
                ui.onClickBuy = OnClick_Buy;
            }
        }
        else
        {
            var ui = ShopProductUI.Open(data);
            
            if ( ui != null)
            {
                ui.onClickBuy = OnClick_Buy;
            }
        }

        //각자의 결제 루틴을 탐
        
    }
    
    // 상품 상세 - 무료 상품 구매
    public void GetFreeGoods(MsgID id)
    {
        // Only Ok sends the buy request, with price argument 0 and no extra data; Cancel leaves
        // tempFreeGoods alone until the next click clears it.
        if (id == MsgID.Ok)
        {
            if (tempFreeGoods != null)
            {
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_BUY(tempFreeGoods.goodsID, 0, null, ClubMemberLevel.None);
                tempFreeGoods = null;
            }
        }
    }

    // 상품 상세 - 구매
    public void OnClick_Buy(GoodsData goods)
    {
        // Hands the purchase to PurchaseManager, then closes the product detail dialog.
        PurchaseManager.Purchase(goods, ClubMemberLevel.None);
        // 인앱

        ShopProductUI.Close();
    }
    
    //클럽 상품
    public void OnClick_MonthlyPass()
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_MONTHLY_LIST();
    }
    
    //체인 상품

    public void OnClick_ChainGoods()
    {
        // Explicit chain requests set isCheckTodayDisable to false; only the default path in
        // Setup_TapState sets it to true before the request.
        ChainGoodsBoxUI.isCheckTodayDisable = false;
        Singleton<DataGlobalProtocol>.Inst.OnSend_N_SHOP_CHAIN_LIST();
    }

    //미션 패키지 상품
    public void OnClick_MissionPackage()
    {
        if( GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF) == 1)
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_MISSION_LIST();
    }

    /// <summary>
    /// Sends the same chain request as OnClick_ChainGoods and always returns false.
    /// </summary>
    bool OnGoodsPopup()
    {
        ChainGoodsBoxUI.isCheckTodayDisable = false;
        Singleton<DataGlobalProtocol>.Inst.OnSend_N_SHOP_CHAIN_LIST();

        return false;
    }

    #endregion

    #region * private functions(main bar)
    private void Active_MainBar(bool active)
    {
        if (active == true)
            OnMainBar();
        else
            OffMainBar();
    }


    /// <summary>
    /// Saves whether the bottom bar was active and, if it was, its title, left action and scene
    /// type. It then shows both bars two depth levels above the popup panel, with Close as the
    /// bottom action, so going back closes the shop.
    /// </summary>
    private void OnMainBar()
    {
        prevMainBarState.state = MainBottomUI.main.isActive;
        if (MainBottomUI.main.isActive == true)
        {
            prevMainBarState.root = MainBottomUI.main.label_Title.text;
            prevMainBarState.action = MainBottomUI.main.LeftBtnAction;
            prevMainBarState.type = IsNoneActivByeMain();
        }

        //뒤로가기 누르기전에 다른 키가 입력될 확률이 있으서 깊이와 상관없이 무조건 켜야됨.
            MainTopUI.Active(true, sceneUI.GetComponent<UIPanel>().depth + 2);
            MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(936392), Close, sceneUI.GetComponent<UIPanel>().depth + 2);
    }
    /// <summary>
    /// Restores the bars only if the bottom bar was active when the shop opened. The type is
    /// recomputed from the current scene, the top bar is hidden for the Main type, and the type is
    /// then reset to Default.
    /// </summary>
    private void OffMainBar()
    {
        if (prevMainBarState.state == false)
            return;

        prevMainBarState.type = IsNoneActivByeMain();

            MainTopUI.Active(prevMainBarState.type == MainBottomUI.Type.Main ? false : true, -1);
            MainBottomUI.Active(prevMainBarState.type, prevMainBarState.root, prevMainBarState.action, -1, false);

        prevMainBarState.type = MainBottomUI.Type.Default;
    }

    /// <summary>
    /// MainMenuScene maps to the Main bar type; every other scene maps to Default.
    /// </summary>
    private MainBottomUI.Type IsNoneActivByeMain()
    {
        switch (AppScene.sceneType)
        {
            case SceneType.MainMenuScene:
                return MainBottomUI.Type.Main;
        }
        return MainBottomUI.Type.Default;
    }

    
    /// <summary>
    /// 무료 상품 노림 세팅 - 기프 계열
    /// </summary>
    /// <param name="data"></param>
    public void Adjust_FreeNoticeState(GoodsData data)
    {
        // Only FreeNormal (notice 0) and FreeLuxury (notice 1) change a notice; null data and
        // other event types are ignored.
        if (data == null)
            return;

        switch(data.eventType)
        {
            case GoodsEventType.FreeNormal:
                sceneUI.Active_FreeNotice(0, data.GetFreeState());
                break;
            case GoodsEventType.FreeLuxury:
                sceneUI.Active_FreeNotice(1, data.GetFreeState());
                break;
        }
    }
    #endregion

    #region * private functions(close) - member, event
    /// <summary>
    /// The order matters: the tab is reset and the main bar restored while sceneUI is still
    /// available. Inst is cleared so the static wrappers stop acting, and Shop_Close is broadcast
    /// before the "Shop" handlers are removed.
    /// </summary>
    private void Close()
    {

        sceneUI.SetToggleState(0);

        Active_MainBar(false);

        UIUtil.SetActive(sceneUI, false);
        Inst = null;

        RefreshUI.Action(RefreshType.Shop_Close);
        RefreshUI.Remove("Shop");

        MainTopUI.CheckScene(AppScene.sceneType, Singleton<AppScene>.Inst.subSceneType);

        AppSound.PlayUISound(UIEffectSound.Cancel);
    }
    #endregion

    #region * IAP Callback                
    /// <summary>
    /// iap 초기화 결과
    /// </summary>
    /// <param name="result"></param>
    public void OnResultInitIAP(Garlania.Result result)
    {
        // The result is always logged, but the IAP flag is set only on success and when appIAP
        // exists.
        Debug.LogFormat("[ShopPopUp] OnResultInitIAP : {0}", result.toString());
        if (result.IsSuccess() && goodsMgr.appIAP != null)
        {
            goodsMgr.appIAP.SetInitialiedIAP(true);
        }        
    }
    #endregion

    #region * newLUA functions
    /// <summary>
    /// The scene check comes first and may close an open popup during gameplay. On the paths that
    /// request the shop, WaitingUI stays visible until OnOpen or OpenFail hides it.
    /// </summary>
    public static void Open(int mainCategory = 0, int subCategory = 0)
    {
        if (!IsOpenShopBySceneType())
            return;

        // On isCYVERA builds, the first Open only starts IAP initialisation and does not open the
        // shop; the popup opens on a later Open once IAP reports ready.
        if (Config.isCYVERA)
        {
            //IAP 초기화
            if (!Singleton<GoodsManager>.Inst.IsInitializedIAP())
            {
                if (Singleton<GoodsManager>.Inst.appIAP != null)
                {
                    Singleton<GoodsManager>.Inst.appIAP.Initialize(OnInitIAP);
                }
            }
            else
            {
                WaitingUI.Active(true);
                Singleton<GoodsManager>.Inst.ShopOpen(OnOpen, OpenFail, mainCategory, subCategory);
            }
        }
        else
        {
            WaitingUI.Active(true);
            Singleton<GoodsManager>.Inst.ShopOpen(OnOpen, OpenFail, mainCategory, subCategory);
        }
        // Runs on every path that passes the scene check, including the IAP initialisation path.
        MainTopUI.CheckScene(AppScene.sceneType, Singleton<AppScene>.Inst.subSceneType);
    }

    /// <summary>
    /// The scene is checked again because it may have changed while the open request was pending.
    /// Each call builds a new ShopPopUp, and its Initialize replaces Inst.
    /// </summary>
    public static void OnOpen(int mainCategory, int subCategory)
    {
        if (!IsOpenShopBySceneType())
            return;

        WaitingUI.Active(false);

        // already opend shop popup
        if (MainUI.IsActiveUI(UI.ShopPopup))
        {
            Inst.ChangeCategory(mainCategory, subCategory);
        }

        ClubShopPopupUI.Close();
        ShopPopUpUI ui = MainUI.ActiveUI<ShopPopUpUI>(UI.ShopPopup, new UIResc("Shop/ShopPopUpUI"));
        var pop = new ShopPopUp();
        pop.Initialize(ui);
        pop.Setup(mainCategory, subCategory);
    }

    /// <summary>
    /// The result is dropped when no popup instance exists.
    /// </summary>
    private static void OnInitIAP(Garlania.Result result)
    {
        if (Inst != null)
        {
            Inst.OnResultInitIAP(result);
        }
    }

    private static void OpenFail()
    {
        WaitingUI.Active(false);
    }

    /// <summary>
    /// Only GamePlayScene refuses the shop, and it also closes any open popup; every other scene
    /// allows it.
    /// </summary>
    public static bool IsOpenShopBySceneType()
    {
        // 인게임도 외의 씬에서만 상점 연결
        SceneType sceneType = AppScene.sceneType;
        switch (sceneType)
        {
            case SceneType.GamePlayScene:
                // 오픈 요청이 비정상적으로 올 경우
                if (Inst != null)
                    Inst.Close();

                return false;
        }

        return true;
    }

    /// <summary>
    /// Each static wrapper here does nothing when no popup is open.
    /// </summary>
    public static void Adjust_MonthlyPass()
    {
        if (Inst != null)
            Inst.Adjust_MonthlyPassState();
    }

    public static void Refresh_Mileage()
    {
        if (Inst != null)
            Inst.RefreshMileage();
    }

    public static void Check_EventGoods(int goodsID)
    {
        if (Inst != null)
            Inst.CheckEventGoods(goodsID);
    }

    public static void Check_ChainGoods(int goodsID)
    {
        if (Inst != null)
            Inst.CheckChainGoods(goodsID);
    }
    /// <summary>
    /// Acts only on a popup that is already active; it never opens the shop.
    /// </summary>
    public static void OpenCategory(int mainCategory = 0, int subCategory = 0)
    {
        // already opend shop popup
        if (MainUI.IsActiveUI(UI.ShopPopup))
        {
            Inst.ChangeCategory(mainCategory, subCategory);
        }
    }

    /// <summary>
    /// Calls Close on Inst directly, so a popup must be open.
    /// </summary>
    public static void CloseBox()
    {
        Inst.Close();
    }
    #endregion
    #region * child class, struct
    /// <summary>
    /// Snapshot of the bottom bar: state records whether it was active, root its title text, action
    /// its left button action, and type the bar type to restore.
    /// </summary>
    public struct MainBarState
    {
        public MainBottomUI.Type type;
        public bool state;
        public string root;
        public System.Action action;
    }
    #endregion
}
