/*
 * Runs a draft-card purchase popup. Open activates the view and passes the draft info and goods to
 * Apply, which clears both child panels, looks up the rule table and starts a loading effect.
 * Update waits for that effect's animation to stop, then either plays the card-by-card reveal in
 * the init panel or goes straight to the result panel; the reveal's onPlayEnd leads to the same
 * result step. Result-panel actions come back through the callbacks wired in Init.
 */
using UnityEngine;
using Net;
//드래프트 에이전트 카드 뽑기
public class MegaCardDraft : UIBase
{
    [SerializeField] MegaCardDraft_Init init;
    [SerializeField] MegaCardDraft_Result result;
    //초기 카드 로딩되기 전 이펙트 애니메이션
    [SerializeField] Animation anim_Eff;
    [SerializeField] GameObject goEffect;

    DraftAgentInfo info;
    GoodsData goods;
    bool bInit; //상품 리스트를 처음 열어서 초기화 인지
    bool bLoading = true;

    public void Apply(DraftAgentInfo i, GoodsData g, bool b)
    {
        init.Clear();
        result.Clear();

        bInit = b;
        info = i;
        goods = g;
        // The goods entry is marked on sale before the table check, so it keeps these values even
        // when a missing rule row closes the popup at once.
        goods.goodsState = GoodsState.Ing;
        goods.nEndSaleTime = (int)info.timer.totalSeconds;

        RuleFutureData data = RuleFutureTBL.GetData(goods.itemUID);
        if (data == null)
        {
            Close();
            return;
        }
        info.tableData = data;

        bLoading = true;
        //카드들에서 적절한 카드들 고른후 보여주기전 이펙트 UI사운드
        AppSound.PlayUISound(UIEffectSound.Get_Player);
        UIUtil.SetActive(goEffect, bLoading);
    }

    void Update()
    {
        // Polled each frame; OnInit clears bLoading, so the reveal stage starts only once per
        // Apply.
        if ((null != anim_Eff) && bLoading && !anim_Eff.isPlaying)
        {
            OnInit();
        }
    }

    void OnInit()
    {
        bLoading = false;
        UIUtil.SetActive(goEffect, bLoading);
        if (bInit)
        {
            init.Apply(info);
        }
        else
        {
            OnInitEnd();
        }
    }

    void OnInitEnd()
    {
        init.Clear();
        result.Apply(info, goods);
    }

    void Close()
    {
        ShopPopUp.Check_EventGoods(goods.goodsID);

        init.Clear();
        result.Clear();

        UIUtil.SetActive(this, false);
        info = null;
        goods = null;
    }

    bool OnBack()
    {
        //암것도 안함
        if (bLoading)
        {
            return false;
        }

        // Back is ignored while loading and while the reveal panel is active; Shuts closes the
        // popup only when this returns true.
        return !init.isActive;
    }

    void ReOpen()
    {
        // Exactly the maximum is allowed: with a max of 2, three protected cards are refused. The
        // request is sent only after the count, the reopen allowance and the currency prompt all
        // pass, and a false from the prompt closes the popup.
        if (info.tableData.btProtectMaxCount < info.protectCards.Count)
        {
            MessageUI.Active(Manage.Utility.GetStringFormat(938038, info.tableData.btProtectMaxCount), -1);
            return;
        }

        if (!info.IsEnableReOpen())
        {
            MessageUI.Active(938039, -1);
            return;
        }

        if (!Manage.App.Utility.OpenMoveShopMessageBox((E_GAME_MONEY)info.tableData.btProtectMoneyType, info.totalReOpenAmount(), null))
        {
            Close();
            return;
        }

        Singleton<DataGlobalProtocol>.Inst.OnSend_R_AGENT_UPDATE(
            goods.goodsID, info.protectCards);
    }

    void Protect(int slotIndex)
    {
        // The protect data is updated first, so the reopen cost and button are recomputed from the
        // new state.
        info.UpdateProtect(slotIndex);
        result.ApplyReOpen(info);
    }

    void Buy()
    {
        PurchaseManager.Purchase(goods, ClubMemberLevel.None);
    }

    public override void Init()
    {
        base.Init();

        init.Init();
        init.onPlayEnd = this.OnInitEnd;

        result.Init();
        result.onClose = this.Close;
        result.onReOpen = this.ReOpen;
        result.onProtect = this.Protect;
        result.onBuy = this.Buy;
    }

    public override bool Shuts()
    {
        if (OnBack())
        {
            Close();
            return true;
        }

        //암것도 안함
        return false;
    }

    public static MegaCardDraft Open(DraftAgentInfo info, GoodsData goods, bool bInit = false)
    {
        MegaCardDraft ui = MainUI.ActiveUI<MegaCardDraft>(UI.MegaCardDraft, new UIResc("EffectUI/MegaCardDraft"), true, false);
        if (null != ui)
        {
            ui.Apply(info, goods, bInit);
        }

        return ui;
    }
}
