/*
 * Shows the survival victory rewards in a popup and, for premium rewards, offers a purchase. Init
 * must run before Apply, because Init creates the row lists and the item pool. Apply stores the
 * reward info and goods data. For premium info it then fills in the price, the withdrawal button
 * and the buy button state. After that it switches the buttons and title and rebuilds the reward
 * rows from the pool. OnClickBuyBox checks the player's balance for Diamond or Gold goods, offers
 * the shop when the balance is short, and otherwise hands the goods to PurchaseManager.
 */
using Manage;
using UnityEngine;
using System.Collections.Generic;

public class SurvivalRewardPopupUIs : UIBase
{
    #region Label

    [SerializeField] UILabel label_Title;
    [SerializeField] UILabel label_Price;
    [SerializeField] UISprite sprite_Icon;

    [SerializeField] UILabel label_Buy;
    [SerializeField] UILabel label_Close;

    [SerializeField] UILabel label_Premium;
    [SerializeField] UILabel label_Withdrwal;

    #endregion

    
    #region InspectorController

    [SerializeField] UIGrid grid;

    [SerializeField] GameObject go_Root;

    [SerializeField] UIButton bt_Withdrawal;
    [SerializeField] UIButton bt_Buy;
    [SerializeField] UIButton bt_Ok;
    [SerializeField] UIButton bt_MovePre;


    #endregion
    public System.Action onClose;
    public System.Action onPremiumOpen;
    public System.Action<GoodsData> onClickBuy;

    #region Init,Clear

    List<SurvivalRewardData> lstData;
    List<GameObject> lstItem;
    Survival.VicRewardInfo info;

    GameObjectPool go_Pool;

    public GoodsData goodsData { get; private set; }
    UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    string countryCode { get { return DraveLio.Session.GetInstance().GetCountryCode(); } }


    /// <summary>
    /// Derived from info.type rather than info.isPremium: type 2 gives true and type 1 gives false.
    /// It drives the title and which buttons show, and it reads info without a null check.
    /// </summary>
    bool isPremium { 
        get 
        { 
            return info.type > 1 ? true : false;
        } 
    }

    int revceCount;

    public override void Init()
    {
        base.Init();

        StaticLabel();

        lstData = new List<SurvivalRewardData>();
        lstItem = new List<GameObject>();

        if (null == go_Pool)
        {
            // The pool is built only when none exists, so repeated Init calls reuse it. Clear
            // drops it, so the next Init builds a fresh one.
            go_Pool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Survival/SurvivalRewardPopupItem")), 18, 1);
        }
    }

    public override void Clear()
    {
        base.Clear();

        go_Pool = null;
        lstData.Clear();
        lstItem.Clear();
    }

    #endregion

    #region Control

    public void Apply(Survival.VicRewardInfo vInfo, GoodsData goods)
    {
        info = vInfo;
        // A null info gives a count of 0. In that case the rest of Apply only stores goods, and
        // the UI is left as it was.
        revceCount = null != info ? info.recvCount : 0;
        goodsData = goods;


        if (info != null)
        {
            if (info.isPremium)
            {
                ApplyPrice();

                // This runs after ApplyPrice, so the bt_Withdrawal visibility it sets replaces any
                // visibility SetCredit chose.
                SetActiveWithdrawal(IsWithdrawal());

                UIUtil.SetButtonEnable(bt_Buy, info.isActivePremium);
            }

            // Runs for premium and non-premium info alike. For non-premium info it hides bt_Buy
            // whatever enable state it had.
            SetActiveBtn();
            SetLabel(isPremium);
            SetList(info.lstBase, info.isPurchase, info.isPremium);
        }
    }

    #endregion

    #region UIControl
    void SetLabel(bool isPremium)
    {
        if (isPremium)
        {
            UIUtil.SetLabel(label_Title, 917206);
        }
        else
        {
            UIUtil.SetLabel(label_Title, 917203);
        }
    }

    /// <summary>
    /// Maps the buy method to a currency sprite name. Any other method, such as Directly, gives an
    /// empty name.
    /// </summary>
    string SetMoneyIcon(GoodsBuyMethod type)
    {
        switch (type)
        {
            case GoodsBuyMethod.Diamond:
                return "CASH_GOLD_007";
            case GoodsBuyMethod.Gold:
                return "CASH_GOLD_008";
            default:
                return string.Empty;
        }
    }

    void StaticLabel()
    {
        UIUtil.SetLabel(label_Buy, 901060);

        UIUtil.SetLabel(label_Close, 900081);

        UIUtil.SetLabel(label_Premium, 917204);

        // This text is replaced by SetCredit when the goods are bought directly.
        UIUtil.SetLabel(label_Withdrwal, Utility.GetString(938016));
    }
    #endregion

    #region UI Event

    void SetList(List<Survival.VicRewardBase> lstBase,  bool isPurchase, bool isPremium)
    {
        if (null != lstBase)
        {
            if (null != go_Pool)
            {
                // Returns the previous rows under the grid to the pool, so calling Apply again
                // does not stack the new rows on top of the old ones.
                go_Pool.Remove(grid.gameObject);
            }

            for (int i = 0; i < lstBase.Count; ++i)
            {
                GameObject go = go_Pool.AddChild(grid.gameObject);

                lstItem.Add(go);

                if (null != go)
                {
                    var item = go.GetComponent<SurvivalRewardPopupItem>();
                    // Every row gets the same purchase and premium flags, while the received and
                    // get state comes from each entry.
                    item.Apply(lstBase[i].data, isPurchase, isPremium);

                    item.SetAcuquire(lstBase[i].isRecieved, lstBase[i].isGet);
                }
            }
            // Called once, after all rows are added, so the layout counts every child.
            grid.Reposition();
        }
    }

    public void OnClose()
    {
        if (null != onClose)
        {
            onClose();
        }
    }

    public void OnPremiumOpen()
    {
        if (null != onPremiumOpen)
        {
            onPremiumOpen();
        }
    }

    void SetActiveBtn()
    {
        // Premium shows only the buy button. Otherwise the Ok and move-to-premium buttons show
        // instead.
        UIUtil.SetActive(bt_Buy, isPremium);
        UIUtil.SetActive(bt_Ok, !isPremium);
        UIUtil.SetActive(bt_MovePre, !isPremium);

    }

    /// <summary>
    /// Directly-bought goods take their price from the store product. Other goods show the first
    /// slot's sale price with a currency icon, so slotData needs at least one entry.
    /// </summary>
    void ApplyPrice()
    {
        if (IsWithdrawal())
        {
            SetCredit();
        }
        else
        {
            UIUtil.SetLabel(label_Price, goodsData.slotData[0].salePrice);
            UIUtil.SetSprite(sprite_Icon, SetMoneyIcon(goodsData.buyMethod));
        }
    }

    #endregion

    #region Credit

    bool IsWithdrawal()
    {
        if (goodsData.buyMethod == GoodsBuyMethod.Directly) return true;
        return false;

    }
    void SetActiveWithdrawal(bool isWithdrawal)
    {
        UIUtil.SetActive(bt_Withdrawal, isWithdrawal);
        UIUtil.SetActive(sprite_Icon, !isWithdrawal);

    }

    /// <summary>
    /// Looks up the charge entry by chargeID and market, then the store product by its itemID. If
    /// either lookup gives null, the price label keeps its previous text.
    /// </summary>
    void SetCredit()
    {
        NewChargeData chargeData = ChargeTBL.GetData(goodsData.chargeID, AppConfig.goodsMarket);
        if (chargeData != null)
        {
            var product = Singleton<GoodsManager>.Inst.ProductInfo(chargeData.itemID);
            if (product != null)
            {
                UIUtil.SetLabel(label_Price, product.GetUseMoney(Config.isSYVIZO));
            }
        }

        UIUtil.SetLabel(label_Withdrwal, Utility.GetString(917218));

        if (!Config.isSYVIZO)
        {
            // 영어에서만 크레딧 출금 버튼 보이기 (게임상 영어에서는 KR 언어 사용 불가능하기 때문)
            if (Config.isCYVERA && GameSetting.Language == GameSetting.LANGUAGE.ENG)
                UIUtil.SetActive(bt_Withdrawal, true);
            else
                UIUtil.SetActive(bt_Withdrawal, false);
        }
        else
        {
            // In this branch the button shows only when the session country code is "KR". A null
            // code hides it.
            UIUtil.SetActive(bt_Withdrawal, countryCode != null && countryCode == "KR");
        }
    }

    public void OnClickWithdrawal()
    {
        WithdrawalUI.Open();
    }
    #endregion

    #region Buy
    /// <summary>
    /// For Diamond the cash balance is compared with the first slot's sale price, and for Gold the
    /// point balance. For example, a balance of 90 against a price of 100 opens the prompt and
    /// returns false. Any other method returns true without a check.
    /// </summary>
    bool IsBuy()
    {
        switch (goodsData.buyMethod)
        {
            case GoodsBuyMethod.Diamond:
                if (userBase.GetMoney(E_GAME_MONEY.eGM_CASH) < goodsData.slotData[0].salePrice)
                {
                    // 보유한 구슬이 부족합니다. 상점으로 이동하시겠습니까? : 917217
                    MessageBoxUI.Open(MsgType.OkCancel, OpenShop_Dia, NotiType.Notification, 0, 917217);
                    return false;
                }
                break;
            case GoodsBuyMethod.Gold:
                if (userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < goodsData.slotData[0].salePrice)
                {
                    // 보유한 구슬이 부족합니다. 상점으로 이동하시겠습니까? : 917217
                    MessageBoxUI.Open(MsgType.OkCancel, OpenShop_Gold, NotiType.Notification, 0, 917217);
                    return false;
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// Opens the shop only when the player picks Ok. Any other choice does nothing.
    /// </summary>
    void OpenShop_Dia(MsgID msg)
    {
        if( msg == MsgID.Ok )
        {
            ShopPopUp.Open(6, 0);
        }
    }

    void OpenShop_Gold(MsgID msg)
    {
        if (msg == MsgID.Ok)
        {
            ShopPopUp.Open(6, 1);
        }
    }

    public void OnClickBuyBox()
    {
        // The sound plays before the balance check, so it also plays when the purchase is refused.
        Manager.AppSound.PlayUISound(UIEffectSound.Ok);

        if (IsBuy())
        {
            // 결제 처리
            if (PurchaseManager.Purchase(goodsData,  ClubMemberLevel.None))
            {
                // The popup closes only when Purchase returns true, so a failed purchase leaves it
                // open.
                SurvivalRewardPopupUI.Close();
            }
        }
    }
    #endregion
}
