/*
 * Shows a queue of event banners one at a time. Each step takes the head of the list given to
 * Apply and moves on whenever a banner can't be shown or the user dismisses it. Open builds the
 * banner list for the current scene and user case, and Apply starts the queue. ApplyNextGoods
 * removes the first entry and renders it through ApplyGoods, then ApplyProduct, then ApplyPrice. A
 * product banner that arrives before shop data is loaded instead starts a shop request and waits
 * until ApplyShop or OpenFail continues it. goodsInfo is the banner on screen and goodsList holds
 * the rest; when nothing is left, both are cleared and the box is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

// 이벤트 배너 
public class DirectChargeEventBoxUI : UIBase
{
    [UnityEngine.SerializeField]
    private UITexture texture_Image;

    // 일반
    [UnityEngine.SerializeField]
    private GameObject go_Normal;
    [UnityEngine.SerializeField]
    private UILabel label_NDisable;

    // 특가
    [UnityEngine.SerializeField]
    private GameObject go_Special;
    [UnityEngine.SerializeField]
    private UILabel label_SDisable;

    // 공통
    [UnityEngine.SerializeField]
    private UILabel label_Buy;

    [UnityEngine.SerializeField]
    private UILabel label_Count;    // 개인 구매횟수 제한 남은횟수

    // 우측 하단 회원 탈퇴 버튼
    [UnityEngine.SerializeField]
    private GameObject go_Withdrawal;

    // 세일 여부
    [UnityEngine.SerializeField]
    private GameObject go_Sale;
    [UnityEngine.SerializeField]
    private GameObject go_NoSale;

    // Sale
    [UnityEngine.SerializeField]
    private UILabel label_SalePrice_Org;
    [UnityEngine.SerializeField]
    private UILabel label_SalePrice;
    [UnityEngine.SerializeField]
    private UISprite sprite_SaleBuyIcon;

    // NoSale
    [UnityEngine.SerializeField]
    private UILabel label_NoSalePrice;
    [UnityEngine.SerializeField]
    private UISprite sprite_NoSaleBuyIcon;

    // 마일리지
    [UnityEngine.SerializeField]
    private GameObject go_Mileage;
    [UnityEngine.SerializeField]
    private UILabel label_Mileage;

    /// <summary>
    /// Banners still waiting to be shown. This is the same list object passed to Apply, and
    /// ApplyNextGoods removes entries from it in place, so the caller's list shrinks as the queue
    /// advances.
    /// </summary>
    private List<BannerData> goodsList;
    /// <summary>
    /// Banner currently on screen, or the one waiting for shop data. It is null before Apply and
    /// after the queue empties, and every button handler checks it first.
    /// </summary>
    private BannerData goodsInfo;

    /// <summary>
    /// Set only by ApplyShop and never reset here, so after the first shop load, later product
    /// banners skip ShopOpen and render directly.
    /// </summary>
    private bool isLoadShop;

    public override void Init()
    {
        UIUtil.SetLabel(label_NDisable, 900939);
        UIUtil.SetLabel(label_SDisable, 900939);

        UIUtil.SetLabel(label_Buy, 936502);

        // The withdrawal button is labelled only when Config.isSYVIZO is true; otherwise it is
        // hidden.
        if (Config.isSYVIZO)
        {
            UIUtil.SetLabel(go_Withdrawal, "Label_Withdrawal", Manage.Utility.GetString(938016));
        }
        else
        {
            UIUtil.SetActive(go_Withdrawal, false);
        }

        // The key "DirectShop" must match the one passed to RefreshUI.Remove in Destroy, or the
        // Refresh callback stays registered.
        RefreshUI.Register("DirectShop", RefreshType.Shop_Buy, Refresh);        // 구매시 개인 구매횟수 갱신을 위해 등록

        base.Init();
    }

    void Destroy()
    {
        RefreshUI.Remove("DirectShop");

        SetActive(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Routes to OnClickClose, so this advances to the next queued banner instead of closing the
    /// whole box.
    /// </summary>
    public override bool Shuts()
    {
        OnClickClose();

        return true;
    }

    /// <summary>
    /// Acts only on personal-count goods with a positive limit. For example, limitCount 3 and
    /// limitNowCount 1 shows 2 remaining. Once limitNowCount reaches 3, the queue advances. If
    /// nothing else can be shown, the current goodsInfo is passed to BannerManager.RemoveGoodsList
    /// before everything is cleared and hidden.
    /// </summary>
    public void Refresh()
    {
        if (goodsInfo == null)
            return;

        GoodsData data = GoodsManager.Inst.GetGoodsData(goodsInfo.prdID);
        if (data != null)
        {
            // 개인 구매횟수 제한 상품
            if (data.eventType == GoodsEventType.PersonalCount &&
                data.limitCount > 0)
            {
                // 모두 구매했다면 다음 상품으로 넘어간다.
                if (data.limitCount <= data.limitNowCount)
                {
                    if (!ApplyNextGoods())
                    {
                        BannerManager.Inst.RemoveGoodsList(goodsInfo);
                        goodsInfo = null;
                        goodsList = null;
                        SetActive(false);
                    }
                }
                // 남은 횟수 표시
                else
                {
                    UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(936527, (data.limitCount - data.limitNowCount)));
                }
            }
        }
    }

    /// <summary>
    /// 데이터를 리스트로 입력 받아서 리스트가 빌 때 까지, 처리 가능한 이벤트를 띄움
    /// </summary>
    public void Apply(List<BannerData> goodsList)
    {
        this.goodsInfo = null;
        this.goodsList = goodsList;

        // A null or empty list, or one where no entry can be rendered, hides the box immediately.
        if (!ApplyNextGoods())
        {
            this.goodsInfo = null;
            this.goodsList = null;
            SetActive(false);
        }
    }

    /// <summary>
    /// Returns false only when the list is null or empty on entry. True means either a banner is
    /// shown or a shop load is pending. Both panels are hidden first, so neither shows stale
    /// content while waiting.
    /// </summary>
    private bool ApplyNextGoods()
    {
        if (this.goodsList == null)
            return false;

        if (this.goodsList.Count <= 0)
            return false;

        UIUtil.SetActive(go_Special, false);
        UIUtil.SetActive(go_Normal, false);

        // The head is always taken. Since goodsInfo is goodsList[0], Remove drops that first
        // entry.
        goodsInfo = goodsList[0];
        goodsList.Remove(goodsInfo);

        // 상점 아이템인 경우
        if (goodsInfo.hasPrd && !isLoadShop)
        {
            WaitingUI.Active(true);
            GoodsManager.Inst.ShopOpen(OnOpen, OpenFail);
            return true;
        }

        if (ApplyGoods(goodsInfo))
            return true;

        // Unrenderable banners are skipped by recursion. With [A, B, C] where A has no texture, B
        // is tried next. If all fail, the call on the empty list returns false.
        return ApplyNextGoods();
    }

    /// <summary>
    /// Always returns true. It renders the pending goodsInfo now that shop data is loaded, and if
    /// that fails it advances or hides the box.
    /// </summary>
    public bool ApplyShop()
    {
        isLoadShop = true;
        if (ApplyGoods(goodsInfo))
            return true;

        if (!ApplyNextGoods())
        {
            goodsInfo = null;
            goodsList = null;
            SetActive(false);
        }

        return true;
    }

    /// <summary>
    /// A banner without a texture is rejected and skipped by the caller. Non-product banners
    /// succeed as soon as the image is set. Product banners also need ApplyProduct to succeed.
    /// </summary>
    private bool ApplyGoods(BannerData goods)
    {
        Texture2D t = goods.GetTexture();
        if (t != null)
        {
            // 이미지
            UIUtil.SetTexture(texture_Image, t);
            UIUtil.SetActive(go_Special, goods.hasPrd);
            UIUtil.SetActive(go_Normal, !goods.hasPrd);
            // 상품 정보
            if (goods.hasPrd)
            {
                return ApplyProduct(goods);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// 상품일 경우
    /// </summary>
    private bool ApplyProduct(BannerData g)
    {
        GoodsData goodsData = GoodsManager.Inst.GetGoodsData(g.prdID);
        if (goodsData != null)
        {
            UIUtil.SetActive(go_Mileage, false);
            UIUtil.SetActive(label_Count, false);

            if (goodsData.eventType == GoodsEventType.PersonalCount)
            {
                // 전부 클리어했다면 그냥 리턴, 이럴 확률은 없지만.
                if (goodsData.limitCount <= goodsData.limitNowCount)
                {
                    return false;
                }

                UIUtil.SetActive(label_Count, true);
                UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(936527, (goodsData.limitCount - goodsData.limitNowCount)));
            }

            // 마일리지 보너스가 있다면
            if (goodsData.slotData[0].bonusMileage > 0)
            {
                UIUtil.SetActive(go_Mileage, true);
                UIUtil.SetLabel(label_Mileage, string.Format(Manage.Utility.GetString(936505), Manage.Utility.GetMoneyText(goodsData.slotData[0].bonusMileage)));
            }

            return ApplyPrice(goodsData);
        }

        return false;
    }

    /// <summary>
    /// 가격
    /// </summary>
    bool ApplyPrice(GoodsData goods)
    {
        bool canSale = goods.slotData[0].realPrice > 0;

        UIUtil.SetActive(go_Sale, canSale);
        UIUtil.SetActive(go_NoSale, !canSale);

        if (canSale)
        {
            // 구매재화 타입 세팅
            if (ActivePriceIcon(sprite_SaleBuyIcon, goods.buyMethod) == false)
                return false;
            // 구매 가격 세팅
            if (ActivePriceLabel(label_SalePrice, goods.buyMethod, goods.chargeID, goods.slotData[0].salePrice) == false)
                return false;
            if (ActivePriceLabel(label_SalePrice_Org, goods.buyMethod, goods.slotData[0].realPrice, goods.slotData[0].realPrice) == false)
                return false;
        }
        else
        {
            // 화폐구매 타입 세팅
            if (ActivePriceIcon(sprite_NoSaleBuyIcon, goods.buyMethod) == false)
                return false;
            // 구매 가격 세팅
            if (ActivePriceLabel(label_NoSalePrice, goods.buyMethod, goods.chargeID, goods.slotData[0].salePrice) == false)
                return false;
        }
        return true;
    }

    // 재화 가격 라벨 세팅
    bool ActivePriceLabel(UILabel lb, GoodsBuyMethod method, int chargeID, int price)
    {
        switch (method)
        {
            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            case GoodsBuyMethod.Mileage:
            case GoodsBuyMethod.ClubGold:
                UIUtil.SetLabel(lb, Manage.Utility.GetMoneyText(price));
                return true;
            case GoodsBuyMethod.Directly:
                NewChargeData data = ChargeTBL.GetData(chargeID, AppConfig.goodsMarket);
                if (data != null)
                {
                    Garlania.IAP.Product p = GoodsManager.Inst.ProductInfo(data.itemID);
                    if (p != null)
                    {
                        UIUtil.SetLabel(lb, p.GetUseMoney(Config.isSYVIZO));
                    }
                }
                return true;
        }
        return false;
    }

    // 재화 아이콘 세팅
    bool ActivePriceIcon(UISprite sp, GoodsBuyMethod method)
    {
        UIUtil.SetActive(sp, true);
        switch (method)
        {
            case GoodsBuyMethod.Gold:
                UIUtil.SetSprite(sp, "CASH_GOLD_001");
                return true;
            case GoodsBuyMethod.Diamond:
                UIUtil.SetSprite(sp, "CASH_GOLD_002");
                return true;
            case GoodsBuyMethod.Mileage:
                UIUtil.SetSprite(sp, "CASH_GOLD_003");
                return true;
            case GoodsBuyMethod.ClubGold:
                UIUtil.SetSprite(sp, Config.isSYVIZO ? "CASH_GOLD_006" : "CASH_GOLD_007");
                return true;
            case GoodsBuyMethod.Directly:
                UIUtil.SetActive(sp, false);
                return true;
        }
        return false;
    }

    /// <summary>
    /// Both category parameters are ignored. This only hides the waiting indicator and sends the
    /// shop user-case list request; the pending banner is rendered later through ApplyShop.
    /// </summary>
    void OnOpen(int mainCategory, int subCategory)
    {
        WaitingUI.Active(false);

        Net.GProtocol.OnSend_R_SHOP_USERCASE_LIST();
    }

    /// <summary>
    /// A failed shop open skips the pending banner and continues with the next one.
    /// </summary>
    void OpenFail()
    {
        WaitingUI.Active(false);

        if (!ApplyNextGoods())
        {
            goodsInfo = null;
            goodsList = null;
            SetActive(false);
        }
    }

    #region Button Evnets

    /// <summary>
    /// Only product banners can be bought, and the goods data is looked up again at click time.
    /// </summary>
    public void OnClickBuy()
    {
        if (goodsInfo != null && goodsInfo.hasPrd)
        {
            GoodsData goods = GoodsManager.Inst.GetGoodsData(goodsInfo.prdID);
            if (goods != null)
            {
                AppSound.PlayUISound(UIEffectSound.Ok);
                PurchaseManager.Purchase(goods);
            }
        }
    }

    // 회원 탈퇴 창 열기
    public void OnClick_Withdrawal()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        WithdrawalUI.Open();
    }

    /// <summary>
    /// Only non-product banners navigate. The box is hidden before the move, so the rest of the
    /// queue is not shown.
    /// </summary>
    public void OnClickMove()
    {
        if (goodsInfo != null && goodsInfo.hasPrd == false)
        {
            AppSound.PlayUISound(UIEffectSound.Ok);

            SetActive(false);
            AppMove.Action(goodsInfo.moveSceneCode, goodsInfo.moveSceneSubCode);
        }
    }

    /// <summary>
    /// Marks the current banner disabled for today by its uIDx, then advances just like close.
    /// </summary>
    public void OnClickDisable()
    {
        if(goodsInfo != null)
        {
            BannerManager.Inst.OnTodayDisiable(goodsInfo.uIDx);
        }
        OnClickClose();
    }

    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (!ApplyNextGoods())
        {
            goodsInfo = null;
            goodsList = null;
            SetActive(false);
        }
    }

    #endregion

    /// <summary>
    /// Returns null when the box is already active, during a tutorial, or when BannerManager
    /// returns no list; otherwise it activates the box and starts the queue.
    /// </summary>
    public static DirectChargeEventBoxUI Open(SceneType scene, int subScene = 0)
    {
        if (MainUI.IsActiveUI(UI.DirectChargeEventBox))
            return null;

        if (Singleton<TutorialManager>.Inst.IsTutorial())
            return null;

        byte userCase = Singleton<UserBase>.Inst.newDailyData.userCase;

        List<BannerData> list;
        if (!Singleton<BannerManager>.Inst.GetGoodsList(new OpenSceneCheck(scene, subScene), userCase, out list))
            return null;

        var ui = MainUI.ActiveUI<DirectChargeEventBoxUI>(UI.DirectChargeEventBox, new UIResc("BoxUI/DirectlyChargeEventBoxUI"));
        if (ui != null)
        {
            ui.Apply(list);
        }
        return ui;
    }

    /// <summary>
    /// 갱신을 위한 호출
    /// </summary>
    public static void ApplyShopList()
    {
        var ui = MainUI.GetUI<DirectChargeEventBoxUI>(UI.DirectChargeEventBox);
        if(ui != null)
        {
            ui.ApplyShop();
        }
    }

    /// <summary>
    /// Hides the box through MainUI without clearing goodsInfo or goodsList.
    /// </summary>
    public static void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        MainUI.InactiveUI<DirectChargeEventBoxUI>(UI.DirectChargeEventBox);
    }


    /// <summary>
    /// Filter handed to GetGoodsList. A banner matches when its open scene code and sub code equal
    /// the scene Open was called with; subScene defaults to 0.
    /// </summary>
    private struct OpenSceneCheck:BannerData.IOpenCheck
    {
        SceneType scene;
        int subScene;
        public OpenSceneCheck(SceneType scene, int subScene)
        {
            this.scene = scene;
            this.subScene = subScene;
        }

        public bool IsEqualScene(BannerData data)
        {
            return AppMove.IsEqualScene(data.openSceneCode, data.openSceneSubCode, scene, subScene);
        }
    }
}
