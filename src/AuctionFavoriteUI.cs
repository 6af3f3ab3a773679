/*
 * Runs an auction favorites screen made of a list of favorite players, a price list of offers for
 * the chosen player, and a player detail panel. Apply wires the two lists' click handlers to this
 * class, hides the panel and fills the player list. It then selects the first row, which sends
 * that player's ID out through onClickValueListItem. ApplyGoodsList and ApplyPlayerInfo fill the
 * offers and the panel from outside data, and each click is forwarded to a public delegate only
 * when a listener is set. Empty input falls back to ClearList, which shows the empty label and
 * empties both lists.
 */
using Auction;
using Log;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AuctionFavoriteUI : UIBase
{
    [SerializeField] Unit.StringUIs stringUIs;

    // 모든 아이템이 비활성화 되었을 때
    [SerializeField] UILabel label_Empty;

    [SerializeField] AuctionPlayerUI uiPlayer;
    // 선수 목록
    [SerializeField] AuctionPlayerValueListUI uiPlayerValueList;
    // 가격 목록
    [SerializeField] AuctionPlayerPriceListUI uiPlayerPriceList;

    /// <summary>
    /// Holds the offer being bought. It is refilled with Clear and Copy on each recruit click and
    /// passed to onClickRecruit once the macro check calls back.
    /// </summary>
    DefaultInfo recruitInfo = new DefaultInfo();
    #region 외부 dg

    public Action<int>                  onClickValueListItem    { get; set; }
    public Action<DefaultInfo>          onClickPriceListItem    { get; set; }
    // (playerNo, isFavorite)
    public Action<int, bool>            onClickFavorite         { get; set; }
    // common
    public Action<DefaultInfo>          onClickRecruit          { get; set; }
    public Action<int, int, byte>       onClickRecruitDetail    { get; set; }

    #endregion

    #region StaticUI

    public override void Init()
    {
        base.Init();

        uiPlayer.Init();

        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void StaticUIs()
    {
        // Slots 0 to 9 of stringUIs get these labels in this order, so the prefab's label order
        // must match.
        Unit.StringUIs.SetLabel(stringUIs, 0, E_LabelString.Market_Favorite_Title);
        Unit.StringUIs.SetLabel(stringUIs, 1, E_LabelString.Market_Favorite_ListTitle);
        Unit.StringUIs.SetLabel(stringUIs, 2, E_LabelString.Market_Favorite_Stat);
        Unit.StringUIs.SetLabel(stringUIs, 3, E_LabelString.Market_Favorite_SellerPrice);
        Unit.StringUIs.SetLabel(stringUIs, 4, E_LabelString.Market_Favorite_PurchasePrice);
        Unit.StringUIs.SetLabel(stringUIs, 5, E_LabelString.Market_Favorite_ListEmpty);
        Unit.StringUIs.SetLabel(stringUIs, 6, E_LabelString.Market_Favorite_Weekly_List);
        Unit.StringUIs.SetLabel(stringUIs, 7, E_LabelString.Market_Favorite_Weekly_Ascensions);
        Unit.StringUIs.SetLabel(stringUIs, 8, E_LabelString.Market_Favorite_Weekly_MyPrice);
        Unit.StringUIs.SetLabel(stringUIs, 9, E_LabelString.Market_AutoBidMenu_Notice);

        UIUtil.SetLabel(label_Empty, E_StringTBL.Market_Favorite_PurchaseListEmpty);
    }

    #endregion

    #region 초기화

    public void Apply(FavoriteInfo favoriteInfo)
    {
        uiPlayerValueList.onClickValueListItem  = OnClickValueListItem;
        uiPlayerPriceList.onClickPriceListItem  = OnClickPriceListItem;
        uiPlayerPriceList.onClickRecruitDetail  = OnClickRecruitDetail;
        uiPlayer.SetActivePlayerAndButton(false);

        ApplyValueList(favoriteInfo);
    }

    public void ApplyValueList(FavoriteInfo favoriteInfo)
    {
        // Two empty cases clear the screen: no favorite IDs at all, and a value list that still
        // has no rows after Apply.
        if (favoriteInfo.lstPlayerID.Count <= 0)
        {
            ClearList();
            return;
        }

        uiPlayerValueList.Apply(favoriteInfo);

        if (uiPlayerValueList.uiValueList.Count < 1)
        {
            ClearList();
            return;
        }

        // Calls the first row's own click handler so listeners receive its player ID, then turns
        // its toggle on so the row shows as chosen.
        uiPlayerValueList.uiValueList.list[0].GetComponent<AuctionListItemUI>().OnClickValueListItem();
        uiPlayerValueList.uiValueList.list[0].GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// Shows the offers for the selected player. When there are none, show the empty label and hide
    /// the panel; the price list is emptied too, so the last player's offers do not stay under this one.
    /// </summary>
    public void ApplyGoodsList(List<DefaultInfo> lstInfo)
    {
        if (lstInfo.Count <= 0)
        {
            UIUtil.SetActive(label_Empty, true);
            uiPlayer.SetActionButton2Name(E_StringTBL.PlayerRecruit_Recruit);
            uiPlayer.SetActivePlayerAndButton(false);
            uiPlayerPriceList.uiEnchantList.RemoveAll();
            return;
        }

        UIUtil.SetActive(label_Empty, false);
        uiPlayer.SetActivePlayerAndButton(true);
        uiPlayerPriceList.Apply(lstInfo);

        // Turns the first offer's toggle on so one row shows as chosen; this relies on Apply
        // having made at least one row.
        uiPlayerPriceList.uiEnchantList.list[0].GetComponent<UIToggle>().value = true;
    }

    public void ApplyPlayerInfo(bool isFavorite, DefaultInfo info, WeeklyPrice weeklyPrice)
    {
        // The card is built from the offer's player ID, enchant and break value; if that fails,
        // the panel is left as it was.
        PlayerBase playerBase = PlayerFactory.BuildNewCard(info.playerID, info.enchant, (byte)info.breakValue);

        if (playerBase == null)
            return;

        uiPlayer.SetActivePlayerAndButton(true);

        // The last argument is true only when the offer count is positive.
        uiPlayer.Apply(playerBase, weeklyPrice, AuctionPlayerUI.Type.Favorite, AuctionPlayerUI.Type.Recruit, info.price, 0 < info.count);
    }

    #endregion

    void ClearList()
    {
        UIUtil.SetActive(label_Empty, true);

        // Sets both action buttons back to their default labels before the panel is hidden.
        uiPlayer.SetActionButton1Name(E_StringTBL.PlayerRecruit_OtherFavorite);
        uiPlayer.SetActionButton2Name(E_StringTBL.PlayerRecruit_Recruit);
        uiPlayer.SetActivePlayerAndButton(false);

        uiPlayerValueList.uiValueList.RemoveAll();
        uiPlayerPriceList.uiEnchantList.RemoveAll();
    }

    void SetUIsListIsNone()
    {
    }

    void OnClickFavorite(int playerNo, bool isFavorite)
    {
        if (onClickFavorite != null)
            onClickFavorite(playerNo, isFavorite);
    }

    void OnClickValueListItem(int playerID)
    {
        if (onClickValueListItem != null)
            onClickValueListItem(playerID);
    }

    void OnClickPriceListItem(DefaultInfo info)
    {
        if (onClickPriceListItem != null)
            onClickPriceListItem(info);
    }

    /// <summary>
    /// The offer is not passed on directly. It is stored first, and AuctionMacroBlocker.OnVerify
    /// receives OnPassMacro as its callback, which then raises onClickRecruit with the stored
    /// offer.
    /// </summary>
    void OnClickRecruit(DefaultInfo info)
    {
        recruitInfo.Clear();
        recruitInfo.Copy(info);

        AuctionMacroBlocker.OnVerify(OnPassMacro);
    }

    void OnPassMacro()
    {
        if (onClickRecruit != null)
            onClickRecruit(recruitInfo);
    }

    public void OnClickLineupView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        AuctionLineupViewBoxUI.Open(LineupView.ContentsType.Auction);
    }

    public void OnClickRecruitDetail(int playerID, int enchant, byte breakValue)
    {
        if (onClickRecruitDetail != null)
            onClickRecruitDetail(playerID, enchant, breakValue);
    }
}
