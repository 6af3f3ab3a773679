/*
 * Renders one row of the auction history list in one of two layouts and forwards the row's button
 * clicks as trade numbers. Apply chooses the layout from the record type. Registration records
 * fill the registration panel with a card, auction data and a fee event. Recruit records fill the
 * recruit panel in either its recruit or its completed form. Each path refills its own held
 * record, builds a player card from its ID, enchant and break value, and then swaps the visible
 * panel. The four click handlers play a sound and pass the stored registration trade number to
 * whichever callback the owner assigned.
 */
using System;
using UnityEngine;

public class AuctionRecruitRegistListItem : UIBase
{
    [SerializeField]
    private GameObject goRegist;

    [SerializeField]
    private Unit.PlayerBaseUI unit_PlayerBase;

    [SerializeField]
    private AuctionDataUI unit_AuctionData;

    [SerializeField]
    private Unit.App.FeesEventUI unit_feesEvent;

    [SerializeField]
    private GameObject goRecruit;

    [SerializeField]
    private Unit.PlayerBaseUI recruit_PlayerBase;

    [SerializeField]
    private AuctionDataUI recruit_AuctionData;

    public System.Action<long> onClickSuccess;
    public System.Action<long> onClickFail;
    public System.Action<long> onClickReregist;
    public System.Action<long> onClickEventSell;

    /// <summary>
    /// Held records that the panels and click handlers read; each Apply path clears and refills
    /// only one of them, so the other keeps whatever it last held.
    /// </summary>
    private Auction.TradeRecordInfo registInfo = new Auction.TradeRecordInfo();
    private Auction.DefaultInfo recruitInfo = new Auction.DefaultInfo();

    private AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }

    public void Apply(Auction.TradeRecordInfo info)
    {
        if (null == info)
            return;

        // Recruit records with a positive oldTradeNo use the recruit view, and those with zero or
        // a negative value use the completed view. Record types other than the two constants are
        // ignored, and the row stays as it was.
        switch (info.recordType)
        {
            case Auction.TradeRecordInfo.RECORDTYPE_RECRUIT:
                {
                    if (info.oldTradeNo > 0)
                        ApplyRecruit(info.defInfo);
                    else
                        ApplyComplete(info.defInfo);
                }
                break;
            case Auction.TradeRecordInfo.RECORDTYPE_REGIST:
                ApplyRegist(info);
                break;
        }
    }

    private void ApplyComplete(Auction.DefaultInfo info)
    {
        if (null == info)
            return;

        recruitInfo.Clear();
        recruitInfo.Copy(info);

        // If no card can be built, the method returns before any panel is toggled, so the row
        // keeps its previous content even though recruitInfo has already been replaced.
        PlayerBase player = PlayerFactory.BuildNewCard(recruitInfo.playerID, recruitInfo.enchant, (byte)recruitInfo.breakValue);
        if (null == player)
            return;

        SetActiveRecruit(true);

        recruit_PlayerBase.Apply(player);
        recruit_AuctionData.ApplyComplete(recruitInfo);

        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
    }

    private void ApplyRecruit(Auction.DefaultInfo info)
    {
        if (null == info)
            return;

        recruitInfo.Clear();
        recruitInfo.Copy(info);

        PlayerBase player = PlayerFactory.BuildNewCard(recruitInfo.playerID, recruitInfo.enchant, (byte)recruitInfo.breakValue);
        if (null == player)
            return;

        SetActiveRecruit(true);

        recruit_PlayerBase.Apply(player);
        recruit_AuctionData.ApplyRecruit(recruitInfo);

        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
    }

    private void ApplyRegist(Auction.TradeRecordInfo info)
    {
        if (null == info)
            return;

        registInfo.Clear();
        registInfo.Copy(info);

        PlayerBase player = PlayerFactory.BuildNewCard(registInfo.defInfo.playerID, registInfo.defInfo.enchant, (byte)registInfo.defInfo.breakValue);
        if (null == player)
            return;

        SetActiveRecruit(false);

        unit_PlayerBase.Apply(player);
        unit_AuctionData.Apply(registInfo);
        unit_feesEvent.ApplyByFeesProport(registInfo.btEventFees);

        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
    }

    public void OnClickSuccess()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // All four handlers read registInfo, which only ApplyRegist fills, so the trade number
        // comes from the last registration record applied to this row.
        if (null != onClickSuccess)
            onClickSuccess(registInfo.defInfo.tradeNo);
    }

    public void OnClickFail()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickFail)
            onClickFail(registInfo.defInfo.tradeNo);
    }

    public void OnClickReregist()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickReregist)
            onClickReregist(registInfo.defInfo.tradeNo);
    }

    public void OnClickEventSell()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickEventSell)
            onClickEventSell(registInfo.defInfo.tradeNo);
    }

    private void SetActiveRecruit(bool isRecruit)
    {
        // Exactly one of the two panels is active after each call.
        UIUtil.SetActive(goRecruit, isRecruit);
        UIUtil.SetActive(goRegist, !isRecruit);
    }
}
