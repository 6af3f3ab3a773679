/*
 * Shows a roster's players as a price-sorted value list, the selected player's listings as a price
 * list, and a player panel, and lets the user switch between two rosters. Apply wires the child
 * lists' clicks to this class, loads the roster chosen in AuctionManager and auto-selects its
 * first player. The owner answers each click through the public callbacks and sends results back
 * through ApplyGoodsList and ApplyPlayerInfo. Recruiting goes through AuctionMacroBlocker, and
 * recruitInfo holds the listing until the check passes.
 */
using System.Collections.Generic;
using UnityEngine;

public class AuctionRosterUI : UIBase
{
    #region Enum, Struct, Class

    /// <summary>
    /// Serialized popup with buttons for roster A and roster B, where B also has a lock overlay.
    /// </summary>
    [System.Serializable]
    public class RosterSelectUI
    {
        public GameObject rootUI;
        public UIButton button_groupOpenUI;
        public GameObject buttonGroupUI;
        public UIButtonGx button_RosterA;
        public UIButtonGx button_RosterB;
        public UIButtonGx button_LockRosterB;

        /// <summary>
        /// Shows or hides only the button group. On show, roster B's button is enabled and its lock
        /// hidden only when RosterManager reports roster number 2 as valid.
        /// </summary>
        public void SetActive(bool active)
        {
            UIUtil.SetActive(buttonGroupUI, active);

            if (active)
            {
                bool bValidRoster = Singleton<RosterManager>.Inst.IsValidRoster(2);
                UIUtil.SetButtonEnable(button_RosterB, bValidRoster);
                UIUtil.SetActive(button_LockRosterB, !bValidRoster);
            }
        }
    }

    #endregion Enum, Struct, Class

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

    [SerializeField]
    private RosterSelectUI uiRosterSelectUI;

    #endregion SerializeField

    #region Field

    /// <summary>
    /// Outgoing click callbacks set by the owner; each private handler below forwards to one of
    /// them after a null check, so an unset callback makes the click do nothing.
    /// </summary>
    public System.Action<int> onClickValueListItem { get; set; }
    public System.Action<Auction.DefaultInfo> onClickPriceListItem { get; set; }
    public System.Action<Auction.DefaultInfo> onClickRecruit { get; set; }
    public System.Action<int, int, byte> onClickRecruitDetail { get; set; }
    public System.Action<Auction.SearchInfo> onClickSearchDetail { get; set; }
    public System.Action<int> onClickRosterSelect { get; set; }

    #endregion Field

    #region Property

    /// <summary>
    /// rosterA is the default roster number and rosterB the one after it; a default of 1 gives 1
    /// and 2.
    /// </summary>
    public int rosterA
    {
        get { return Roster.defRosterNo; }
    }

    public int rosterB
    {
        get { return Roster.defRosterNo + 1; }
    }


    #endregion Property

    #region Proerty Override


    #endregion Property Override

    #region Value

    /// <summary>
    /// Holds a copy of the listing to recruit, because the macro check may defer OnPassMacro until
    /// the check box is cleared, and the clicked info could change before then.
    /// </summary>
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

    /// <summary>
    /// Writes the fixed labels from string table codes; it runs from Init and does not depend on
    /// auction data.
    /// </summary>
    public void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.TITLE, 933164); // Recruit Player
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.BUTTON_LEFT, 933005); // Back
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.BUTTON_RIGHT, 933006);
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.ROSTER_BTN, 933134); // Roster selection
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.BTN_SELECT_RECRUIT_ROASTER_A, 933009);
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.BTN_SELECT_RECRUIT_ROASTER_B, 933009);
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.BTN_SELECT_RECRUIT_ROASTER_B_LOCK, 933010);
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.BTN_RECRUIT_ROASTER_A, 933011);
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.BTN_RECRUIT_ROASTER_B, 933012);
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.BTN_RECRUIT_NO_SUB_ROASTER_B, 933154);
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.BTN_RECRUIT_SUB_ROASTER_B, 933185);

        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.AUCTIONROSTER_TEXT.BTN_CHANGE_ROASTER, 933186);

        UIUtil.SetLabel(label_Empty, 933166); // Player not found.
    }


    /// <summary>
    /// Rewires the child lists' click delegates on each call, replacing any earlier handler, then
    /// hides the player panel until a row is selected.
    /// </summary>
    public void Apply(Auction.RecruitInfo searchInfo)
    {
        uiPlayerValueList.onClickValueListItem = OnClickValueListItem;
        uiPlayerPriceList.onClickPriceListItem = OnClickPriceListItem;
        uiPlayerPriceList.onClickRecruitDetail = OnClickRecruitDetail;

        uiPlayer.SetActivePlayerAndButton(false);

        List<PlayerBase> lstCard = Singleton<CardManager>.Inst.GetRosterPlayers(Singleton<AuctionManager>.Inst.rosterRecruitInfo.selectedRoster);

        ApplyValueList(lstCard);

        // The roster popup is closed after each reload so it does not stay open over the new list.
        uiRosterSelectUI.SetActive(false);
    }

    /// <summary>
    /// An empty roster clears the lists, shows the empty label and returns. Otherwise it sorts in
    /// place by price, then selects the first row through its click handler so the price list loads
    /// without user input.
    /// </summary>
    public void ApplyValueList(List<PlayerBase> roster)
    {
        if (roster.Count <= 0)
        {
            ClearList();
            return;
        }

        roster.Sort(Manage.Utility.CompareByPrice);
        uiPlayerValueList.Apply(roster);

        // Row 0 exists because the empty case returned above. Firing its click handler first loads
        // that player's listings, and the toggle then marks the row as selected.
        uiPlayerValueList.uiValueList.list[0].GetComponent<AuctionListItemUI>().OnClickValueListItem();
        uiPlayerValueList.uiValueList.list[0].GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// An empty result shows the "not found" label and hides the player panel instead of building
    /// an empty list; the price list is emptied too, so the last player's listings do not stay
    /// under this one.
    /// </summary>
    public void ApplyGoodsList(List<Auction.DefaultInfo> lstInfo)
    {
        if (lstInfo.Count <= 0)
        {
            UIUtil.SetActive(label_Empty, true);
            uiPlayer.SetActionButton2Name(933152);
            uiPlayer.SetActivePlayerAndButton(false);
            uiPlayerPriceList.uiEnchantList.RemoveAll();
            return;
        }

        UIUtil.SetActive(label_Empty, false);
        uiPlayer.SetActivePlayerAndButton(true);

        uiPlayerPriceList.Apply(lstInfo);
        // Only the first price row's toggle is set; unlike the value list, no click handler fires,
        // so no callback goes out here.
        uiPlayerPriceList.uiEnchantList.list[0].GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// Builds a display card from the listing's player ID, enchant and break value; if the factory
    /// returns null the panel keeps its current state. The last argument tells the panel whether
    /// the listing count is above zero.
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
    /// Empties both lists and resets both action button labels, so an empty roster leaves no rows
    /// from the previous roster.
    /// </summary>
    private void ClearList()
    {
        UIUtil.SetActive(label_Empty, true);
        uiPlayer.SetActionButton1Name(933151); // Select
        uiPlayer.SetActionButton2Name(933152); // SPECIAL ORDERRECRUIT!   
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
    /// Copies the listing before asking the macro blocker, which calls OnPassMacro at once or only
    /// after the check box is cleared.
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

    // Open select roster group
    public void OnClickOpenRosterSelectGroup()
    {
        // The group stays open until a roster is picked, since OnClickSelectRoster hides it before
        // forwarding the choice.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        uiRosterSelectUI.SetActive(true);
    }

    // Roster select
    public void OnClickSelectRoster(int roster)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        uiRosterSelectUI.SetActive(false);

        if (null != onClickRosterSelect)
            onClickRosterSelect(roster);
    }

    #endregion Function
}
