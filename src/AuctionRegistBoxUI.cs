/*
 * Runs the popup where a card is priced for auction registration or re-registration, by digit pad
 * or by min/max keys, next to the current listings of the same player for a chosen enchant and
 * break tier. Open activates the UI, runs Apply and then stores the callback. Apply copies the
 * record and listing list, then builds the title, card, pad, price panel and same-player list.
 * Typed digits build currPrice in price units, and info.userPrice holds that count times
 * unitPrice. OnClickRegist checks the minimum, stores info as the manager's selectInfo and opens a
 * confirmation; its Ok path checks the fee and the registration count before closing and calling
 * onClickRegist.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class AuctionRegistBoxUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs stringUIs;
    [SerializeField]
    private BoxBaseFrameUI uiBoxFrame;
    [SerializeField]
    private AuctionRegistPadUI uiPad;
    [SerializeField]
    private AuctionRegistUserPriceUI uiUserPrice;
    [SerializeField]
    private AuctionRegistSamePlayerListUI uiSamePlayerList;

    [SerializeField]
    private GameObject prefab_Card;
    [SerializeField]
    private GameObject goCardRoot;

    /// <summary>
    /// Price step from MarketSalePriceRangeTBL for the record's minPrice; every typed digit counts
    /// in units of this value.
    /// </summary>
    private int unitPrice;
    /// <summary>
    /// Digits typed so far, as a count of units rather than money; CopyData and the Low and High
    /// keys reset it to 0.
    /// </summary>
    private long currPrice;

    private bool bReregist = false;
    /// <summary>
    /// Working record, filled through Copy in CopyData; userPrice is edited here, and the object is
    /// stored as registInfo.selectInfo and passed to onClickRegist.
    /// </summary>
    private Auction.TradeRecordInfo info = new Auction.TradeRecordInfo();
    /// <summary>
    /// Every same-player listing given to Apply; enchantLstInfo below is the subset for the
    /// selected tier, rebuilt by RefreshEnchantList.
    /// </summary>
    private List<Auction.DefaultInfo> lstInfo = new List<Auction.DefaultInfo>();
    private List<Auction.DefaultInfo> enchantLstInfo = new List<Auction.DefaultInfo>();

    #region Property
    public PlayerCardUI uiCard { get; private set; }
    public Action<bool, Auction.TradeRecordInfo> onClickRegist { get; set; }

	/// <summary>
	/// Read from the AuctionManager singleton on each access.
	/// </summary>
	private Auction.RegistInfo auctionRegistInfo { get { return Singleton<AuctionManager>.Inst.registInfo; } }
	#endregion

	public override void Init()
    {
        base.Init();

        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        Close();
        return true;
    }

    void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 1, 933068);      // 최고 등록가
        Unit.StringUIs.SetLabel(stringUIs, 2, 933067);      // 최저 등록가
        Unit.StringUIs.SetLabel(stringUIs, 3, 933072);      // 리스트
        Unit.StringUIs.SetLabel(stringUIs, 5, 933074);      // 별(3성)
        Unit.StringUIs.SetLabel(stringUIs, 6, 933066);      // 원
        Unit.StringUIs.SetLabel(stringUIs, 7, 933066);      // 원
        Unit.StringUIs.SetLabel(stringUIs, 8, 933075);      // 가격을 입력하세요.
        Unit.StringUIs.SetLabel(stringUIs, 9, 933009);
        Unit.StringUIs.SetLabel(stringUIs, 10, 933010);
        Unit.StringUIs.SetLabel(stringUIs, 11, 933011);
        Unit.StringUIs.SetLabel(stringUIs, 12, 933012);
    }

    /// <summary>
    /// CopyData has to run first: SetCardInfo reads info.defInfo, and SetUserPriceUI needs the
    /// unitPrice that CopyData computes.
    /// </summary>
    public void Apply(int uID, bool isReregist, Auction.TradeRecordInfo info, List<Auction.DefaultInfo> lstInfo)
    {
        // The list's up and down arrows report an enchant and break value back through
        // RefreshSameList.
        uiSamePlayerList.onClickChange = new Action<int, byte>(RefreshSameList);

        bReregist = isReregist;
        CopyData(info, lstInfo);

        SetBoxName(isReregist);
        SetCardInfo(uID);
        SetPadUI();
        SetUserPriceUI(isReregist, info.defInfo.playerID);
        SetSamePlayerList();
    }

    void CopyData(Auction.TradeRecordInfo info, List<Auction.DefaultInfo> lstInfo)
    {
        currPrice = 0;
        unitPrice = 0;

        this.info.Copy(info);

        this.lstInfo.Clear();

        for (int a = 0; a < lstInfo.Count; a++)
        {
            this.lstInfo.Add(lstInfo[a]);
        }

        // Uses the parameter's minPrice, which has the same values as the copy just made.
        unitPrice = MarketSalePriceRangeTBL.GetPriceUnit(info.minPrice);
    }

    void SetPadUI()
    {
        // Digit key at index a gets the value a+1, so nine entries give the keys 1 to 9.
        for (int a = 0; a < uiPad.padInfo.Length; a++)
        {
            uiPad.SetPadInfo(a, a + 1, RegistPadInfo.Type.Number, new dgAuctionRegistPadValue(OnClickPad));
        }

        // Adds the zero, low and high keys, and then clears every toggle.
        uiPad.SetPadInfo(new dgAuctionRegistPadValue(OnClickPad));
        uiPad.RefreshPad();
    }

    void SetBoxName(bool isReregist)
    {
        if (isReregist)
        {
            uiBoxFrame.SetTitleStringID(933070);
            Unit.StringUIs.SetLabel(stringUIs, 5, 933074);
        }
        else
        {
            uiBoxFrame.SetTitleStringID(933069);
            Unit.StringUIs.SetLabel(stringUIs, 5, 933017);
        }
    }
    
    void SetCardInfo(int uID)
    {
        // Card instance made from prefab_Card under goCardRoot.
        uiCard = UIUtil.GetPrefab<PlayerCardUI>(goCardRoot, prefab_Card, false);

        // A re-registration builds a fresh card from the listing's player, enchant and break
        // value. A new registration looks up the owned card by uID. If BuildNewCard returns null,
        // the card is not applied.
        if (bReregist)
        {
            PlayerBase pBase = PlayerFactory.BuildNewCard(info.defInfo.playerID, info.defInfo.enchant, (byte)info.defInfo.breakValue, 0);

            if (pBase != null)
            {
                pBase.breakValue = (byte)info.defInfo.breakValue;
                pBase.breakTeamName = info.defInfo.breakTeamName;

                uiCard.Apply(pBase);
            }
        }
        else
        {
            PlayerBase pBase = Manage.Utility.FindPlayerCard(uID);
            uiCard.Apply(pBase);
        }
    }

    void SetUserPriceUI(bool isReregist, int playerID)
    {
        // 유저 기본 가격 셋팅
        info.userPrice = info.avgPrice;

        uiUserPrice.Apply(isReregist, info.avgPrice, info.minPrice, info.maxPrice, unitPrice, info.prevPrice, playerID);
    }

    void SetSamePlayerList()
    {
        uiSamePlayerList.Init();

        // 리스트 셋팅
        RefreshSameList(info.defInfo.enchant, (byte)info.defInfo.breakValue);
    }

    void OnClickPad(int value, RegistPadInfo.Type type)
    {
        switch (type)
        {
            case RegistPadInfo.Type.Number: RefreshUserPrice(value); break;
            case RegistPadInfo.Type.Low: RefreshMinOrMaxPrice(true); break;
            case RegistPadInfo.Type.High: RefreshMinOrMaxPrice(false); break;
        }
    }

    /// <summary>
    /// Appends a digit without changing state: currPrice 12 and value 5 give 125.
    /// </summary>
    long SetSelectPrice(int value)
    {
        return currPrice * 10 + value;
    }

    void RefreshUserPrice(int value)
    {
        // 0 이면 일단 입력하면 무조건 최고 가격보다 크다. 이것도 처리해줌.
        if (info.maxPrice < SetSelectPrice(value) * unitPrice)
        {
            MessageUI.Active(933108, 2.0f, true);
            return;
        }

        // 처음 누르는 숫자가 0
        if (currPrice == 0 && value == 0)
            return;

        currPrice = SetSelectPrice(value);
        info.userPrice = currPrice * unitPrice;

        uiUserPrice.SetPriceColor(info.userPrice, unitPrice);
    }

    void RefreshMinOrMaxPrice(bool isMin)
    {
        // The next digit starts a new number after a Low or High press.
        currPrice = 0;

        if (isMin)
        {
            info.userPrice = info.minPrice;
            uiUserPrice.SetPriceColor(info.minPrice, unitPrice);
        }
        else
        {
            info.userPrice = info.maxPrice;
            uiUserPrice.SetPriceColor(info.maxPrice, unitPrice);
        }
    }

    void RefreshSameList(int enchant, byte breakValue)
    {
        RefreshEnchantList(enchant, breakValue);
        // GetUiIndex turns enchant and break into the tab index that the list's GetEnchantValue
        // and GetBreakValue decode.
        uiSamePlayerList.Apply(GetUiIndex(enchant, breakValue), enchantLstInfo);
    }

    /// <summary>
    /// Below 10 the tab equals the enchant. Enchant 12 with break 2 gives 12+2+3 = 17, which the
    /// list maps back to enchant 12, break 2. Enchant 13 with break 3 gives 22, the last tab.
    /// </summary>
    int GetUiIndex(int enchant, byte breakValue)
    {
        switch (enchant)
        {
            case 10: return enchant + breakValue;
            case 11: return enchant + breakValue + 1;
            case 12: return enchant + breakValue + 3;
            case 13: return enchant + breakValue + 6;
            default: return enchant;
        }
    }

    void RefreshEnchantList(int enchant, byte breakValue)
    {
        enchantLstInfo.Clear();

        for (int a = 0; a < lstInfo.Count; a++)
        {
            // Both enchant and break must match; an empty result makes the list show its none
            // marker.
            if (lstInfo[a].enchant == enchant && lstInfo[a].breakValue == breakValue)
            {
                enchantLstInfo.Add(lstInfo[a]);
            }
        }
    }

    public void OnClickRegist()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // 최저 가격보다 작으면 막아줌.
        if (info.userPrice < info.minPrice)
        {
            MessageUI.Active(933084);
            return;
        }

		// Stored in the manager before the confirmation popup opens.
		auctionRegistInfo.selectInfo = info;
		PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Auction_Regist, new dgMsgInvoke(OnClickRegistOrCancel), string.Empty, string.Empty);
    }

    void OnClickRegistOrCancel(MsgID id)
    {
        if (id == MsgID.Ok)
        {
			// Fee is checked first. The count limit applies only to new registrations, so
			// re-registrations skip it.
			if(!CheckCommissionOk(info))
			{
				MessageUI.Active(933086);
				return;
			}

            if (bReregist == false && Singleton<AuctionManager>.Inst.IsRegistCountMax())
            {
                MessageUI.Active(933082);
                return;
            }

            // Closes before calling onClickRegist, so the popup is already inactive when the
            // callback runs.
            Close();

            if (onClickRegist != null)
            {
                onClickRegist(bReregist, info);
            }
        }
    }

	bool CheckCommissionOk(Auction.TradeRecordInfo info)
	{
		// Builds the card only to get its cardKind for the fee lookup on userPrice. If no card can
		// be built, the check passes.
		PlayerBase pBase = PlayerFactory.BuildNewCard(info.defInfo.playerID, info.defInfo.enchant, (byte)info.defInfo.breakValue, 0);

		if(pBase != null)
		{
			long Price = MarketCommonPriceTBL.GetChargePrice(pBase.cardKind, info.userPrice);
			if(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < Price)
				return false;
		}

		return true;
	}

    public void OnClickClose()
    {
        Close();
    }

    public static AuctionRegistBoxUI Open(int uID, bool isReregist, 
        Auction.TradeRecordInfo info, List<Auction.DefaultInfo> lstInfo,
        Action<bool, Auction.TradeRecordInfo> onClick)
    {
        // If ActiveUI returns null, nothing is applied and null is returned.
        AuctionRegistBoxUI ui = MainUI.ActiveUI<AuctionRegistBoxUI>(UI.AuctionRegistPopupUI, new UIResc("PlayerRecruit/AuctionRegistBoxUI"));

        if (null != ui)
        {
            ui.Apply(uID, isReregist, info, lstInfo);
            ui.onClickRegist = onClick;
        }

        return ui;
    }

    /// <summary>
    /// Static, so it needs no instance; it plays the cancel sound on every close, including after a
    /// confirmed registration.
    /// </summary>
    public static void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MainUI.InactiveUI<AuctionRegistBoxUI>(UI.AuctionRegistPopupUI);
    }
}
