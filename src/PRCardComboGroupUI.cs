/*
 * Builds the card-and-trade panel of the recruit popup from four serializable sub-panels, each
 * wrapping a root object that GroupUI shows or hides. Both SetComboInfo overloads show the player
 * card, then show one of the registration, finished-deal or event-sell panels and hide the other
 * two. Card data from a trade or event-sell record is rebuilt into a PlayerBase and drawn through
 * a PlayerCardUI created under a dummy object. The finished-deal panel works out the seller's fee
 * as a table percentage minus any event discount. It also has a list overload that totals sold
 * records for a summary.
 */
using UnityEngine;
using Manage;
using System.Collections.Generic;

public class PRCardComboGroupUI : UIBase
{
    #region Group class
    /// <summary>
    /// Base for every sub-panel: it holds only the root object, so SetActive shows or hides the
    /// whole panel at once.
    /// </summary>
    [System.Serializable]
    public class GroupUI
	{
        #region property references
        [SerializeField] GameObject go_Root;
        #endregion

        #region method functions
        public void SetActive(bool value) { UIUtil.SetActive(this.go_Root, value); }
        #endregion
    }
    [System.Serializable]
    public class PlayerCardGroupUI : GroupUI
    {
        #region property references
        [SerializeField] GameObject go_CardDummy;                                                               // 더미 카드.
        [SerializeField] GameObject prefab_FrontCard;                                                           // 카드.
        #endregion

        #region method functions
        /// <summary>
        /// A positive uniqueID first looks up an existing card. A build from playerID follows when
        /// the lookup found nothing or when playerID is positive, so a positive playerID replaces
        /// any card that was found. SetComboInfo passes uniqueID 0, so the card is built from
        /// playerID, enchant and breakValue. If no card results, a warning is logged, Debug.Break
        /// pauses the editor and nothing is drawn.
        /// </summary>
        public void Apply(int uniqueID, int playerID, int enchant, byte breakValue)
        {
            PlayerBase playerInfo = null;

            if (0 < uniqueID) { playerInfo = Utility.FindPlayerCard(uniqueID); }

            if (playerInfo == null || 0 < playerID) { playerInfo = PlayerFactory.BuildNewCard(playerID, enchant, breakValue, 0); }

            if (playerInfo == null) 
            {
                Debug.LogWarning("!---PLAYERBASE NULL---!");
                Debug.Break(); 
                return;
            }

            // The card view is obtained under the dummy from the prefab and is filled only when
            // one is returned.
            PlayerCardUI playerCard = UIUtil.GetPrefab<PlayerCardUI>(this.go_CardDummy, this.prefab_FrontCard);
            if (null != playerCard) { UIUtil.SetActive(playerCard, true); playerCard.Apply(playerInfo); }
        }
        #endregion
    }
    [System.Serializable]
    public class DealRegistGroupUI : GroupUI
    {
        #region property references
        [SerializeField] Unit.App.FeesEventUI unit_FeesEvent;
        [SerializeField] UILabel label_Desc;
        [SerializeField] UILabel label_CostTitle;
        [SerializeField] UILabel label_CostValue;
        #endregion

        #region method functions
        /// <summary>
        /// Shows the registration summary: fixed text ids for the description and cost title, the
        /// price the user entered as money text, and the fee-event badge for the card's player id.
        /// </summary>
        public void Apply(Auction.TradeRecordInfo info)
        {
            UIUtil.SetLabel(this.label_Desc, 933017);
            UIUtil.SetLabel(this.label_CostTitle, 933018);
            UIUtil.SetLabel(this.label_CostValue, Manage.Utility.GetMoneyText(info.userPrice));
            
            this.unit_FeesEvent.ApplyByPlayerID(info.defInfo.playerID);
        }
        #endregion
    }
    [System.Serializable]
    public class DealFinishGroupUI : GroupUI
    {   
        /// <summary>
        /// Sub-panel shown when an event lowers the fee: the badge shows the discount value, the
        /// fee before the discount (formatted with GetMoneyText's extra true argument) and the
        /// reduced fee.
        /// </summary>
        [System.Serializable]
        public class EventGroupUI : GroupUI
        {
            #region property references
            [SerializeField] Unit.App.FeesEventUI unit_FeesEvent;

            [SerializeField] UILabel label_OriginalValue;
            [SerializeField] UILabel label_AppliedValue;
            #endregion

            #region method functions
            public void Apply(int feesValue, long orgValue, long appValue)
            {
                this.unit_FeesEvent.ApplyByFeesProport(feesValue);

                UIUtil.SetLabel(this.label_OriginalValue, Manage.Utility.GetMoneyText(orgValue, true));
                UIUtil.SetLabel(this.label_AppliedValue, Manage.Utility.GetMoneyText(appValue));
            }
            #endregion
        }
        /// <summary>
        /// Sub-panel for the plain case, showing one fee amount under a fixed title.
        /// </summary>
        [System.Serializable]
        public class NonEventGroupUI : GroupUI
        {
            #region property references
            [SerializeField] UILabel label_Title;
            [SerializeField] UILabel label_OrigialValue;
            #endregion

            #region method functions
            public void Apply(long orgValue)
            {
                UIUtil.SetLabel(this.label_Title, 933022);
                UIUtil.SetLabel(this.label_OrigialValue, Manage.Utility.GetMoneyText(orgValue));
            }
            #endregion
        }

        #region property references
        [SerializeField] UILabel label_DealNumTitle;
        [SerializeField] UILabel label_DealNumValue;
        [SerializeField] UILabel label_DealCostTitle;
        [SerializeField] UILabel label_DealCostValue;
        [SerializeField] UILabel label_CostTitle;
        [SerializeField] UILabel label_CostValue;
        
        /// <summary>
        /// Each Apply overload shows exactly one of these two, chosen by whether an event lowered
        /// the fee.
        /// </summary>
        [SerializeField] EventGroupUI unit_Event;
        [SerializeField] NonEventGroupUI unit_NonEvent;
        #endregion

        #region method functions
        /// <summary>
        /// Fills the panel for one trade record. The fee is the table percentage of the sale price,
        /// cast to long and so truncated toward zero. A positive btEventFees subtracts that many
        /// points from the percentage.
        /// </summary>
        public void Apply(Auction.TradeRecordInfo info)
        {
            UIUtil.SetLabel(this.label_DealNumTitle, 933021);
            UIUtil.SetLabel(this.label_DealCostTitle, 933023);
            UIUtil.SetLabel(this.label_CostTitle, 933172);

            UIUtil.SetLabel(this.label_DealNumValue, string.Format("{0}{1}", Utility.GetString(933040), info.defInfo.tradeNo));
            UIUtil.SetLabel(this.label_DealCostValue, Manage.Utility.GetMoneyText(info.defInfo.price));
        
            var orgFeeProp = GameCommonTBL.GetData(GameCommonData.MarketSellingConcession);
            // Example: a price of 10000 with a percentage of 10 gives (long)(10000 * 0.1f) = 1000.
            var boforeFeeValue = (long)(info.defInfo.price * (orgFeeProp / 100.0f));
            long costFee = boforeFeeValue;

            if (0 < info.btEventFees)
            {
                // With btEventFees 3 the percentage becomes 7 and the fee 700. A discount larger
                // than the percentage is floored at 0, so the fee is never negative.
                orgFeeProp = Mathf.Max(0, (orgFeeProp - info.btEventFees));
                var afterFeeValue = (long)(info.defInfo.price * (orgFeeProp / 100.0f));
                costFee = afterFeeValue;

                this.unit_Event.SetActive(true);
                this.unit_Event.Apply(info.btEventFees, boforeFeeValue, afterFeeValue);
                this.unit_NonEvent.SetActive(false);
            }
            else
            {
                this.unit_Event.SetActive(false);
                this.unit_NonEvent.SetActive(true);
                this.unit_NonEvent.Apply(costFee);
            }

            // The net amount is the price minus the fee actually charged, 9300 in the example
            // above.
            UIUtil.SetLabel(this.label_CostValue, Manage.Utility.GetMoneyText(info.defInfo.price - costFee));
        }
        /// <summary>
        /// Summary for several records. Only SaleOk entries count, and each one gets the same
        /// per-record fee rule as the single-record overload before the amounts are summed. The
        /// trade-number labels are hidden for the summary.
        /// </summary>
        public void Apply(List<Auction.TradeRecordInfo> list)
        {
            UIUtil.SetActive(this.label_DealNumTitle, false);
            UIUtil.SetActive(this.label_DealNumValue, false);
            UIUtil.SetLabel(this.label_DealCostTitle, 933027);
            UIUtil.SetLabel(this.label_CostTitle, 933173);

            long dealCost = 0;
            long costFee = 0;
            long beforeFee = 0;

            // An empty list, or one with no SaleOk entries, leaves all three totals at 0.
            foreach (var info in list)
            {
                if (Auction.AuctionRegistState.SaleOk == info.stat)
                {
                    var orgFeeProp = GameCommonTBL.GetData(GameCommonData.MarketSellingConcession);
                    var boforeFeeValue = (long)(info.defInfo.price * (orgFeeProp / 100.0f));
                    long currFeeValue = boforeFeeValue;

                    if (0 < info.btEventFees)
                    {
                        orgFeeProp = Mathf.Max(0, (orgFeeProp - info.btEventFees));
                        var afterFeeValue = (long)(info.defInfo.price * (orgFeeProp / 100.0f));
                        currFeeValue = afterFeeValue;
                    }

                    dealCost += info.defInfo.price;
                    beforeFee += boforeFeeValue;
                    costFee += currFeeValue;
                }
            }

            // The event panel appears only when the summed fee is below the undiscounted sum, that
            // is, when at least one discount actually lowered a fee; it receives 1 as its fee
            // value. Otherwise, including the all-zero case, the plain panel shows the summed fee.
            if (costFee < beforeFee)
            {
                this.unit_Event.SetActive(true);
                this.unit_Event.Apply(1, beforeFee, costFee);
                this.unit_NonEvent.SetActive(false);
            }
            else
            {
                this.unit_Event.SetActive(false);
                this.unit_NonEvent.SetActive(true);
                this.unit_NonEvent.Apply(costFee);
            }

            UIUtil.SetLabel(this.label_DealCostValue, Manage.Utility.GetMoneyText(dealCost));
            UIUtil.SetLabel(this.label_CostValue, Manage.Utility.GetMoneyText(dealCost - costFee));
        }
        #endregion
    }
    /// <summary>
    /// Panel for an event-sell record. Apply writes three fixed strings into stringUIs slots 0 to
    /// 2, then the scout price, the min-max range, the commission title and amounts, and the base
    /// and current commission rates. The event object is shown only when isCommisionEvent is set.
    /// </summary>
    [System.Serializable]
    public class DealFailedGroupUI : GroupUI
    {
        #region property references
        [SerializeField] Unit.StringUIs stringUIs;
        [SerializeField] public UILabel label_PriceScout;
        [SerializeField] public UILabel label_PriceMax;
        [SerializeField] public UILabel label_TitleCommission;
        [SerializeField] public UILabel label_Commission;
        [SerializeField] public UILabel label_Cost;
        [SerializeField] public UILabel label_EventCommision;
        [SerializeField] public GameObject go_Event;
        #endregion

        #region method functions
        public void Apply(Auction.EventSellInfo info)
        {
            this.StaticUIs();
            this.SetEventSellInfo(info);
            this.SetEventCommision(info.commisionBase, info.commisiionPer);
            this.SetActiveEvent(info.isCommisionEvent);
        }
        void StaticUIs()
        {
            Unit.StringUIs.SetLabel(this.stringUIs, 0, 933140);
            Unit.StringUIs.SetLabel(this.stringUIs, 1, 933141);
            Unit.StringUIs.SetLabel(this.stringUIs, 2, 933143);
        }
        void SetEventSellInfo(Auction.EventSellInfo info)
        {
            UIUtil.SetLabel(this.label_PriceScout, Utility.GetMoneyText(info.priceScout));
            UIUtil.SetLabel(this.label_PriceMax, string.Format("{0} ~ {1}", 
                Utility.GetMoneyText(info.priceMin), Utility.GetMoneyText(info.priceMax)));
            UIUtil.SetLabel(this.label_TitleCommission, Utility.GetStringFormat(933142, info.commisiionPer));
            UIUtil.SetLabel(this.label_Commission, Utility.GetMoneyText(info.priceCommission));
            UIUtil.SetLabel(this.label_Cost, Utility.GetMoneyText(info.priceSell));
        }
        void SetEventCommision(byte baseCommision, byte currCommision)
        {
            UIUtil.SetLabel(this.label_EventCommision, Utility.GetStringFormat(933148, baseCommision, currCommision));
        }
        void SetActiveEvent(bool isActive)
        {
            // When go_Event is unassigned, the event marker is simply skipped.
            if(null != this.go_Event)
            {
                UIUtil.SetActive(this.go_Event, isActive);
            }
        }
        #endregion
    }
    #endregion

    #region property references
    [SerializeField] PlayerCardGroupUI unit_PlayerCard;
    [SerializeField] DealRegistGroupUI unit_DealRegist;
    [SerializeField] DealFinishGroupUI unit_DealFinish;
    [SerializeField] DealFailedGroupUI unit_DealFailed;
    #endregion

    #region system & instance methods
    /// <summary>
    /// Every sub-panel starts hidden; SetComboInfo turns on the ones it needs.
    /// </summary>
    public override void Init()
    {
        base.Init();

        this.unit_PlayerCard.SetActive(false);
        this.unit_DealRegist.SetActive(false);
        this.unit_DealFinish.SetActive(false);
        this.unit_DealFailed.SetActive(false);

        UIUtil.SetLabel(this.transform, "Label_Desc", 933017);
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override bool Shuts()
    {
        return true;
    }
    #endregion

    #region method functions
    public void SetComboInfo(Auction.TradeRecordInfo info, bool isRegist)
    {
        this.unit_PlayerCard.SetActive(true);
        // uniqueID 0 makes PlayerCardGroupUI.Apply build the card from the record's definition;
        // breakValue is narrowed to byte for this call.
        this.unit_PlayerCard.Apply(0, info.defInfo.playerID, info.defInfo.enchant, (byte)info.defInfo.breakValue);

        if(isRegist)
        {
            this.unit_DealFinish.SetActive(false);
            this.unit_DealRegist.SetActive(true);
            this.unit_DealRegist.Apply(info);
        }
        else
        {
            this.unit_DealRegist.SetActive(false);
            this.unit_DealFinish.SetActive(true);
            this.unit_DealFinish.Apply(info);
        }
        this.unit_DealFailed.SetActive(false);
    }
    /// <summary>
    /// Event-sell view: the card plus the failed-deal panel, with the registration and finish
    /// panels hidden.
    /// </summary>
    public void SetComboInfo(Auction.EventSellInfo info)
    {
        this.unit_PlayerCard.SetActive(true);
        this.unit_PlayerCard.Apply(0, info.playerInfo.playerID, info.playerInfo.enchant, info.playerInfo.breakValue);

        this.unit_DealRegist.SetActive(false);
        this.unit_DealFinish.SetActive(false);
        this.unit_DealFailed.SetActive(true);
        this.unit_DealFailed.Apply(info);
    }
    #endregion
}
