/*
 * Same layout as the roster screen, driven by search results instead. Refresh rebuilds the value
 * list from a RecruitInfo, and Apply restores the last selected player from a SearchInfo. The
 * owner's callbacks receive row clicks, detail requests and recruit requests. Recruiting passes
 * through AuctionMacroBlocker, with recruitInfo holding the listing until the check is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class AuctionSearchUI : UIBase
{
    #region SerializeField

    [SerializeField]
    private Unit.StringUIs stringUIs;

    [SerializeField]
    private UILabel label_Empty;

    [SerializeField]
    private AuctionPlayerUI uiPlayer;

    [SerializeField]
    private AuctionPlayerValueListUI uiPlayerValueList;

    [SerializeField]
    private AuctionPlayerPriceListUI uiPlayerPriceList;

    #endregion SerializeField

    #region Field

    public System.Action<int> onClickValueListItem { get; set; }
    public System.Action<Auction.DefaultInfo> onClickPriceListItem { get; set; }
    public System.Action<Auction.DefaultInfo> onClickRecruit { get; set; }
    public System.Action<int, int, byte> onClickRecruitDetail { get; set; }
    public System.Action<Auction.SearchInfo> onClickSearchDetail { get; set; }

    #endregion Field

    #region Property

    /// <summary>
    /// Shortcut to the AuctionManager singleton, read fresh on each access.
    /// </summary>
    public AuctionManager auctionMgr
    {
        get { return Singleton<AuctionManager>.Inst; }
    }


    #endregion Property

    #region Proerty Override


    #endregion Property Override


    #region Value

    private Auction.DefaultInfo recruitInfo = new Auction.DefaultInfo();

    #endregion Value

    #region Function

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
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONSERCH_TEXT.TITLE, 933164); // Recruit player
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONSERCH_TEXT.CLOSE_UI, 933005); // Return
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONSERCH_TEXT.REFRESH_UI, 933006); // Refresh
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONSERCH_TEXT.ADD_FAVORTIE_UI, 991077); // Add Favorite
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONSERCH_TEXT.DELETE_FAVORTIE_UI, 933008); // Delete Favorite
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONSERCH_TEXT.FIND_SELECT_UI, 933009); // Select
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONSERCH_TEXT.CLOSE_DETAIL_UI, 933010); // Close Detail
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONSERCH_TEXT.RECRUIT_UI, 933011); // Recruit
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONSERCH_TEXT.RECRUIT_RATE_UI, 933012); // Recruit rate
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONSERCH_TEXT.FAVORITE_UI, 933154); // Favorite

        UIUtil.SetLabel(label_Empty, 933197); // Player not found.
    }


    /// <summary>
    /// The player panel is hidden first so it shows nothing until a row is selected; with no player
    /// IDs, ClearList shows the empty label and empties both lists.
    /// </summary>
    public void Refresh(Auction.RecruitInfo searchInfo)
    {
        uiPlayer.SetActivePlayerAndButton(false);

        if (searchInfo.lstPlayerID.Count <= 0)
        {
            ClearList();
            return;
        }

        ApplyValueList(searchInfo);
    }

    /// <summary>
    /// Rewires the child lists' click delegates, replacing earlier ones. If a last selection
    /// exists, that player is shown again with its favorite state looked up in AuctionManager by
    /// player ID and with the stored weekly price; otherwise the screen is cleared.
    /// </summary>
    public void Apply(Auction.SearchInfo searchInfo)
    {
        uiPlayerValueList.onClickValueListItem = OnClickValueListItem;
        uiPlayerPriceList.onClickPriceListItem = OnClickPriceListItem;
        uiPlayerPriceList.onClickRecruitDetail = OnClickRecruitDetail;

        if (null != searchInfo.lastSelectInfo)
        {
            bool bFavorite = auctionMgr.IsFavorite(auctionMgr.searchInfo.lastSelectInfo.playerID);
            ApplyPlayerInfo(auctionMgr.IsFavorite(auctionMgr.searchInfo.lastSelectInfo.playerID), searchInfo.lastSelectInfo, searchInfo.lastSearchGraph);
        }
        else
        {
            ClearList();
        }
    }

    /// <summary>
    /// Guards on lstSortByPrice, while Refresh checks lstPlayerID; when lstSortByPrice is empty
    /// this returns and the lists keep their rows. Otherwise the first row's click handler loads
    /// its listings and its toggle is set.
    /// </summary>
    public void ApplyValueList(Auction.RecruitInfo searchInfo)
    {
        if (searchInfo.lstSortByPrice.Count <= 0)
            return;

        uiPlayerValueList.Apply(searchInfo);

        uiPlayerValueList.uiValueList.list[0].GetComponent<AuctionListItemUI>().OnClickValueListItem();
        uiPlayerValueList.uiValueList.list[0].GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// An empty goods list shows the "not found" label and hides the player and action buttons.
    /// The price list is emptied too, so the last player's listings do not stay under this one.
    /// </summary>
    public void ApplyGoodsList(List<Auction.DefaultInfo> lstInfo)
    {
        if (lstInfo.Count <= 0)
        {
            UIUtil.SetActive(label_Empty, true);
            uiPlayer.SetActionButton2Name(933152); // SPECIAL ORDERRECRUIT!   
            uiPlayer.SetActivePlayerAndButton(false);
            uiPlayerPriceList.uiEnchantList.RemoveAll();
            return;
        }

        UIUtil.SetActive(label_Empty, false);
        uiPlayer.SetActivePlayerAndButton(true);

        uiPlayerPriceList.Apply(lstInfo);
        // The first price row is only marked as selected; no click callback is sent.
        uiPlayerPriceList.uiEnchantList.list[0].GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// A null card from the factory leaves the panel unchanged; the final argument is true only
    /// when the listing count is above zero.
    /// </summary>
    public void ApplyPlayerInfo(bool isFavorite, Auction.DefaultInfo info, Auction.WeeklyPrice weeklyPrice)
    {
        PlayerBase card = PlayerFactory.BuildNewCard(info.playerID, info.enchant, (byte)info.breakValue, 0);
        if (card == null)
            return;

        uiPlayer.SetActivePlayerAndButton(true);
        uiPlayer.Apply(card, weeklyPrice, AuctionPlayerUI.Type.Favorite, AuctionPlayerUI.Type.Search, info.price, (0 < info.count));
    }

    /// <summary>
    /// Resets both action button labels and empties both lists, so no rows from an earlier search
    /// remain.
    /// </summary>
    private void ClearList()
    {
        UIUtil.SetActive(label_Empty, true);
        uiPlayer.SetActionButton1Name(933151); // Select
        uiPlayer.SetActionButton2Name(933152); // Special order Recruit!
        uiPlayer.SetActivePlayerAndButton(false);

        uiPlayerValueList.uiValueList.RemoveAll();
        uiPlayerPriceList.uiEnchantList.RemoveAll();
    }

    private void OnClickValueListItem(int playerID)
    {
        if (null != onClickValueListItem)
            onClickValueListItem(playerID);
    }

    private void OnClickPriceListItem(Auction.DefaultInfo info)
    {
        if (null != onClickPriceListItem)
            onClickPriceListItem(info);
    }

    /// <summary>
    /// Copies the listing first because OnPassMacro may run later, after the macro check box is
    /// cleared.
    /// </summary>
    private void OnClickRecruit(Auction.DefaultInfo info)
    {
        recruitInfo.Clear();
        recruitInfo.Copy(info);
        AuctionMacroBlocker.OnVerify(OnPassMacro);
    }

    private void OnPassMacro()
    {
        if (null != onClickRecruit)
            onClickRecruit(recruitInfo);
    }

    public void OnClickRecruitDetail(int playerID, int enchant, byte breakValue)
    {
        if (null != onClickRecruitDetail)
            onClickRecruitDetail(playerID, enchant, breakValue);
    }

    #endregion Function
}
