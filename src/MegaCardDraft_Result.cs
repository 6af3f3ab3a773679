/*
 * Shows the result of a draft: a scrollable grid of pooled card elements, the auction price, the
 * reopen count and cost, a countdown, the purchase price, and optional mileage and withdrawal
 * notices. Apply fills these in a fixed order. A one-second coroutine keeps the countdown and the
 * goods' sale state current, and it closes the panel once the timer expires. Card taps and protect
 * toggles from the elements are coordinated here, while close, reopen, protect and buy go out
 * through the public delegates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Net;

// 드래프트 에이전츠 결과
public class MegaCardDraft_Result : UIBase
{
    public dgOnUIEvent onBuy;
    public dgOnUIEvent onClose;
    public dgOnUIEvent onReOpen;
    public dgOnUIEventArg1 onProtect;

    [SerializeField] UIScrollView sv;
    [SerializeField] UIGrid grid;
    [SerializeField] GameObject goMegaCard;
    [SerializeField] UILabel label_AuctionPrice;
    [SerializeField] UILabel label_AuctionTitle;
    [SerializeField] UILabel label_Buy;
    [SerializeField] UILabel label_Desc;
    [SerializeField] UILabel label_Amount;
    [SerializeField] UILabel label_OrgAmount;
    [SerializeField] UIButton btn_ReOpen;
    [SerializeField] UILabel label_ReOpen;
    [SerializeField] UILabel label_ReOpenAmount;
    [SerializeField] UISprite sprite_ReOpenMoneyType;
    [SerializeField] UILabel label_ExpireTime; //다시뽑기 제거시간

    [SerializeField] GameObject go_Mileage;
    [SerializeField] UILabel label_Mileage; //획득 마일리지

    [SerializeField] UISprite sprite_OrgAmount;

    [SerializeField] GameObject goCard_Prefeb;

    [SerializeField] GameObject go_Withdrawal;

    GameObjectPool goPool;
    List<GameObject> cardList;

    DraftAgentInfo info;
    GoodsData goods;
    Coroutine timerRoutine;

    string countryCode
    {
        get { return DraveLio.Session.GetInstance().GetCountryCode(); }
    }

    public override void Init()
    {
        base.Init();

        if (null == goPool)
        {
            // The pool is created once and reused across opens; Clear passes the grid to it.
            goPool = GameObjectPool.MakeComponent(gameObject, goMegaCard, 20, 4);
        }

        cardList = new List<GameObject>();
        UIUtil.SetLabel(label_AuctionTitle, 925542);
        UIUtil.SetLabel(label_Buy, 936502);
        UIUtil.SetLabel(label_Amount, string.Empty);
        UIUtil.SetLabel(label_OrgAmount, string.Empty);
        UIUtil.SetActive(sprite_OrgAmount, false);

    }

    public override void Clear()
    {
        if (null != grid)
        {
            goPool.Remove(grid.gameObject);
        }

        // Emptied so the next ApplyCard fills cardList from index 0, in agentCards order.
        cardList.Clear();
        UIUtil.SetActive(this, false);

        base.Clear();
    }

    public void Apply(DraftAgentInfo i, GoodsData g)
    {
        UIUtil.SetActive(this, true);

        info = i;
        goods = g;
        // goods must be assigned before ApplyTimer, which writes its state and end time.
        ApplyCard(i);
        ApplyInfo(i);
        ApplyTimer(i);
        ApplyReOpen(i);
        ApplyPrice(goods);
    }

    public void ApplyReOpen(DraftAgentInfo info)
    {
        // Public because the parent calls it after each protect toggle to refresh the enabled
        // state and cost for the new protect count.
        btn_ReOpen.isEnabled = info.IsEnableReOpen();

        string money = string.Empty;
        switch ((E_GAME_MONEY)info.tableData.btProtectMoneyType)
        {
            case E_GAME_MONEY.eGM_POINT:
                money = Manage.Utility.GetString(970214);
                break;
            case E_GAME_MONEY.eGM_CASH:
                money = Manage.Utility.GetString(970215);
                break;
        }

        // Example: a per-card protect price of 100 with 2 protected cards and a reopen price of
        // 300 gives 100 × 2 + 300 = 500.
        int amount =
              info.tableData.nProtectMoneyAmount * info.protectCount
            + info.tableData.nReOpenMoneyAmount;
        string count = Manage.Utility.GetStringFormat(938027,
            info.reOpenCount, info.tableData.btReOpenMaxCount);
        string msg = Manage.Utility.GetStringFormat(938028,
            money, Manage.Utility.GetMoneyText(amount));
        UIUtil.SetSprite(sprite_ReOpenMoneyType,
            info.tableData.btProtectMoneyType == 1
            ? "CASH_GOLD_007" : "CASH_GOLD_008");
        UIUtil.SetLabel(label_ReOpen, count);
        UIUtil.SetLabel(label_ReOpenAmount, msg);
    }

    void ApplyInfo(DraftAgentInfo info)
    {
        string desc = Manage.Utility.GetStringFormat(938029,
            info.tableData.btProtectMaxCount);
        UIUtil.SetLabel(label_AuctionPrice,
            Manage.Utility.GetMoneyText(info.GetAuctionPrice()));
        UIUtil.SetLabel(label_Desc, desc);
    }

    /// <summary>
    /// Re-runs itself every second through doUpdateTimer until the timer expires, for as long as
    /// this component stays active.
    /// </summary>
    void ApplyTimer(DraftAgentInfo info)
    {
        // Stops any pending tick, so repeated Apply calls never leave two countdown loops running.
        if (timerRoutine != null)
        {
            StopCoroutine(timerRoutine);
            timerRoutine = null;
        }
        UIUtil.SetLabel(label_ExpireTime, Manage.Utility.GetStringFormat(938030, info.timer.ToString()));
        if (info.timer.isExpire)
        {
            // On expiry the goods enter cooldown for nStartMinute minutes, stored as seconds: 30
            // becomes 1800.
            var interval = new System.TimeSpan(0, 0, info.tableData.nStartMinute, 0);
            goods.goodsState = GoodsState.CoolTime;
            goods.nEndSaleTime = (int)interval.TotalSeconds;
            if (onClose != null)
            {
                onClose();
            }
        }
        else
        {
            goods.goodsState = GoodsState.Ing;
            goods.nEndSaleTime = (int)info.timer.totalSeconds;
        }

        // StartCoroutine cannot run on an inactive object, so the loop stops once the panel is
        // hidden.
        if (!info.timer.isExpire && gameObject.activeInHierarchy)
        {
            timerRoutine = StartCoroutine(doUpdateTimer(1.0f));
        }
    }

    IEnumerator doUpdateTimer(float fSecond)
    {
        yield return new WaitForSeconds(fSecond);

        // The handle is cleared before ApplyTimer, so that call does not try to stop this routine
        // while it is still running. The info field is read, so data from a newer Apply is picked
        // up.
        timerRoutine = null;
        ApplyTimer(info);
    }

    void ApplyPrice(GoodsData goods)
    {
        // The sale price comes from the goods' charge ID through the product info; the label stays
        // empty if either lookup fails.
        NewChargeData data = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
        if (data != null)
        {
            var product = Singleton<GoodsManager>.Inst.ProductInfo(data.itemID);
            if (product != null)
            {
                UIUtil.SetLabel(label_Amount, product.GetUseMoney(Config.isSYVIZO));
            }
        }

        // slotData[0].realPrice serves as a second charge ID for the original price, and its
        // sprite is shown only when that product is found.
        NewChargeData data2 = ChargeTBL.GetData(goods.slotData[0].realPrice, AppConfig.goodsMarket);
        if (data2 != null)
        {
            Garlania.IAP.Product product = Singleton<GoodsManager>.Inst.ProductInfo(data2.itemID);
            if (product != null)
            {
                UIUtil.SetActive(sprite_OrgAmount, true);
                UIUtil.SetLabel(label_OrgAmount, product.GetUseMoney(Config.isSYVIZO));
            }
        }

        UIUtil.SetActive(go_Mileage, (goods.slotData[0].bonusMileage > 0));
        if (goods.slotData[0].bonusMileage > 0)
        {
            UIUtil.SetLabel(label_Mileage, string.Format(Manage.Utility.GetString(936505), Manage.Utility.GetMoneyText(goods.slotData[0].bonusMileage)));
        }

        UIUtil.SetLabel(go_Withdrawal, "Label_Withdrawal", Manage.Utility.GetString(938016));

        // The withdrawal notice is shown only in the CYVERA build with English selected, or in the
        // SYVIZO build when the session country is "KR".
        if (!Config.isSYVIZO)
        {
            if (Config.isCYVERA && GameSetting.Language == GameSetting.LANGUAGE.ENG)
            {
                go_Withdrawal.SetActive(true);
            }
            else
            {
                go_Withdrawal.SetActive(false);
            }
        }
        else
        {
            // A null country code hides the notice.
            go_Withdrawal.SetActive(countryCode != null && countryCode == "KR" ? true : false);
        }
    }

    void ApplyCard(DraftAgentInfo info)
    {
        for (int i = 0; i < info.agentCards.Count; ++i)
        {
            // One pooled element is created per agent card, added in order so that cardList[i]
            // shows agentCards[i].
            var go = goPool.AddChild(grid.gameObject);
            cardList.Add(go);

            var item = go.GetComponent<MegaCardElement>();
            // An object without a MegaCardElement ends the loop and also skips the grid reposition
            // and scroll reset below.
            if (null == item) return;

            item.Init();
            item.Apply(info, info.agentCards[i],
                info.IsProtected(info.agentCards[i].uniqueID), goCard_Prefeb);
            item.onClickProtect = OnClickProtect;
            item.onClickCard = OnClickCard;
        }

        grid.Reposition();
        sv.ResetPosition();
    }

    void OnClickCard(int slotIndex)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // slotIndex is the tapped card's uniqueID. Every other element hides its protect buttons,
        // while the tapped one keeps them because ResetClick skips a matching ID.
        for (int i = 0; i < cardList.Count; ++i)
        {
            var item = cardList[i].GetComponent<MegaCardElement>();
            if (item != null)
            {
                item.ResetClick(slotIndex);
            }
        }
    }

    void OnClickProtect(int slotIndex, int protect)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // protect is 0 when the card is not yet protected, so only adding protection is blocked
        // once none remain; removing it is always allowed.
        if (info.remainProtectCount() <= 0 && protect == 0)
        {
            MessageUI.Active(
                Manage.Utility.GetStringFormat(938037, info.tableData.btProtectMaxCount));
            return;
        }

        //protect true : 키핑 / false : 키핑 취소
        var item = cardList[slotIndex - 1].GetComponent<MegaCardElement>();
        // The element passes its uniqueID, so the lookup above treats IDs as 1-based positions:
        // uniqueID 3 picks cardList[2].
        if (item != null)
        {
            item.UpdateProtect();
        }

        //protect true : 키핑 / false : 키핑 취소
        if (onProtect != null)
        {
            // The element toggles its own look first; the parent then updates the protect data and
            // refreshes the reopen cost.
            onProtect(slotIndex);
        }
    }

    public void OnClick_Withdrawal()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClose != null)
        {
            onClose();
        }

        WithdrawalUI.Open();
    }

    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        if (onClose != null)
        {
            onClose();
        }
    }

    public void OnClickReOpen()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onReOpen != null)
        {
            onReOpen();
        }
    }

    public void OnClickBuy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onBuy != null)
        {
            onBuy();
        }
    }
}
