/*
 * Shows the players a package item can contain as a scrollable card list, with front and back card
 * details for the selected player, and lets the user confirm a choice. Open activates the box and
 * calls Apply. For team-select packs a team chooser is shown, and its selection comes back through
 * OnChange_SelectSubItem to rebuild the list from that team entry's item; other items list their
 * players directly. Clicking a card updates the highlight and the detail cards. A price request
 * goes out for the listed players and answers arrive through Refresh, while OnOK hands the
 * selected team entry to the caller's callback before closing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PackagePlayerListBoxUI : UIBase
{
    [System.Serializable]
    public class SelectTeamListUI
    {
        [SerializeField] private GameObject object_Root;
        [SerializeField] private UIButton button_Left;
        [SerializeField] private UIButton button_Right;
        [SerializeField] private UILabel label_TeamName;

        private System.Action<RuleTeamItemData> onChange = null;

        /// <summary>
        /// Holds the team entries for the current item; the arrow buttons move its selection and it
        /// reports changes to OnChangeData.
        /// </summary>
        private Selector<RuleTeamItemData> teamSelector = new Selector<RuleTeamItemData>(IndexUtil.Type.curcle);

        /// <summary>
        /// Existing click handlers are cleared before adding, so calling Init again does not fire
        /// each arrow twice.
        /// </summary>
        public void Init(System.Action<RuleTeamItemData> onChange)
        {
            this.onChange = onChange;

            if(null != button_Left)
            {
                button_Left.onClick.Clear();
                EventDelegate.Add(button_Left.onClick, OnClickLeftTeam);
            }

            if(null != button_Right)
            {
                button_Right.onClick.Clear();
                EventDelegate.Add(button_Right.onClick, OnClickRightTeam);
            }
        }

        public void Clear()
        {
            onChange = null;
            teamSelector.Clear();
        }

        public void SetActive(bool value)
        {
            UIUtil.SetActive(object_Root, value);
        }

        public void SetTeamList(int itemID, int teamNO)
        {
            SetTeamList(ItemTBL.GetData(itemID), teamNO);
        }

        /// <summary>
        /// The starting entry is the last list index whose teamNO matches, so teams 3, 5, 7 with
        /// teamNO 5 give index 1, and no match leaves index 0. The selector is applied even when
        /// the table returns null or an empty list.
        /// </summary>
        public void SetTeamList(ItemTBLData data, int teamNO)
        {
            int initIndex = 0;
            List<RuleTeamItemData> lst = null;
            
            lst = RuleTeamItemListTBL.GetDataList(data.itemEffectValue);
            if (null != lst && 0 < lst.Count)
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    RuleTeamItemData tmp = lst[i];
                    if (tmp.teamNO == teamNO)
                        initIndex = i;
                }
            }
            teamSelector.Apply(lst, OnChangeData);

            teamSelector.SetChange(initIndex);
        }

        /// <summary>
        /// Shows the short team name only when data exists, then forwards data, null included, to
        /// the owner's callback.
        /// </summary>
        private void OnChangeData(RuleTeamItemData data)
        {
            if(null != data)
            {
                UIUtil.SetLabel(label_TeamName,
                    Manage.Utility.GetTeamName((byte)data.teamNO, UnitEnum.Language.Korean, UnitEnum.Length.Short)
                    , null);
            }

            if (null != onChange)
                onChange(data);
        }

        void OnClickLeftTeam()
        {
            teamSelector.AddChange(-1);
        }

        void OnClickRightTeam()
        {
            teamSelector.AddChange(1);
        }
    }

    [System.Serializable]
    public class SelectPlayerInfoUI
    {
        public GameObject object_FrontCardRoot = null;
        public GameObject object_BackCardRoot = null;

        FrontCardItem item_FrontCard = null;
        BackCardItem item_BackCard = null;

        public Unit.StringUIs stringUIs;

        PlayerBase player = null;
        /// <summary>
        /// Reports 0 while no player has been set, so after Clear any real id counts as a new
        /// selection in SetActiveSelectItem.
        /// </summary>
        public int playerID
        {
            get { return null == player ? 0 : player.playerID; }
        }

        /// <summary>
        /// Card prefabs are created only on the first call, so repeated Init keeps a single front
        /// and back card under each root. Label slots 0 to 7 are filled from string table IDs.
        /// </summary>
        public void Init()
        {
            if(null == item_FrontCard && null != object_FrontCardRoot)
                item_FrontCard = UIUtil.GetPrefab<FrontCardItem>(object_FrontCardRoot, AppResc.frontCardItem, true);
            if (null == item_BackCard && null != object_BackCardRoot)
                item_BackCard = UIUtil.GetPrefab<BackCardItem>(object_BackCardRoot, AppResc.backCardItem, true);

            Unit.StringUIs.SetLabel(stringUIs, 0, 933005);
            Unit.StringUIs.SetLabel(stringUIs, 1, 933006);
            Unit.StringUIs.SetLabel(stringUIs, 2, 933007);
            Unit.StringUIs.SetLabel(stringUIs, 3, 933008);
            Unit.StringUIs.SetLabel(stringUIs, 4, 933010);
            Unit.StringUIs.SetLabel(stringUIs, 5, 933011);
            Unit.StringUIs.SetLabel(stringUIs, 6, 936430);
            Unit.StringUIs.SetLabel(stringUIs, 7, 900081);
        }

        public void Clear()
        {
            player = null;
        }

        /// <summary>
        /// A null player hides both cards but keeps the previously stored player, so playerID still
        /// reports it.
        /// </summary>
        public void SetPlayerCardInfo(PlayerBase pb)
        {
            UIUtil.SetActive(item_FrontCard, null != pb ? true : false);
            UIUtil.SetActive(item_BackCard, null != pb ? true : false);

            if (null == pb)
                return;

            player = pb;

            // Cards are filled only when both were created in Init.
            if (null != item_FrontCard && null != item_BackCard)
            {
                item_FrontCard.Apply(pb);
                item_BackCard.Apply(pb);
            }
        }
    }

    [SerializeField] private SelectTeamListUI uiTeamList;
    [SerializeField] private Unit.ScrollViewUI uiScrollView;
    [SerializeField] private SelectPlayerInfoUI uiPlayerInfo;
    [SerializeField] private UILabel label_PlayerCount;

    [SerializeField] private UILabel label_ItemDesc;

    BoxBaseFrameUI uiBoxFrame = null;

    /// <summary>
    /// Team entry handed to onSelectOK; it stays null for items without team selection.
    /// </summary>
    RuleTeamItemData selectData = null;
    System.Action<RuleTeamItemData> onSelectOK = null;

    /// <summary>
    /// A teamNO of 0 falls back to the user's own team number as the initial team.
    /// </summary>
    public static PackagePlayerListBoxUI Open(int itemID, int teamNO = 0, System.Action<RuleTeamItemData> onOK = null)
    {
        PackagePlayerListBoxUI ui = MainUI.ActiveUI<PackagePlayerListBoxUI>(UI.PackagePlayerListBoxUI, new UIResc("Shop/PackagePlayerListBoxUI"), false, false);
        if (null != ui)
        {
            ui.Apply(itemID, teamNO != 0 ? teamNO : Singleton<UserBase>.Inst.TeamNo, onOK);
            ui.SetActive(true);
        }

        return ui;
    }

    public static void Close()
    {
        MainUI.InactiveUI<PackagePlayerListBoxUI>(UI.PackagePlayerListBoxUI);
    }

    public override void Init()
    {
        base.Init();

        uiScrollView.MakeGameObjectPool(10, 5);
        uiPlayerInfo.Init();
        // The team chooser reports selections to OnChange_SelectSubItem, which rebuilds the player
        // list.
        uiTeamList.Init(OnChange_SelectSubItem);

        uiBoxFrame = gameObject.GetComponent<BoxBaseFrameUI>();

        // Price updates of this refresh type call Refresh; Clear removes this registration under
        // the same key.
        RefreshUI.Register("PackagePlayer", RefreshType.Auction_Price, Refresh);
    }

    public override void Clear()
    {
        RefreshUI.Remove("PackagePlayer");

        uiPlayerInfo.Clear();
        uiTeamList.Clear();

        onSelectOK = null;
        selectData = null;

        base.Clear();
    }

    /// <summary>
    /// Closing through this shared path counts as a cancel, so onSelectOK is not called.
    /// </summary>
    public override bool Shuts()
    {
        OnCancel();

        return true;
    }
       
    public void OnOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // This must run before OnClose, which nulls both the callback and selectData.
        if (null != onSelectOK)
            onSelectOK(selectData);

        OnClose();
    }

    public void OnCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        
        OnClose();
    }

    /// <summary>
    /// Hides the box without clearing the team chooser or the scroll list; the next Apply rebuilds
    /// them.
    /// </summary>
    void OnClose()
    {
        uiPlayerInfo.Clear();
        SetActive(false);

        onSelectOK = null;
        selectData = null;
    }

    /// <summary>
    /// Returns false and changes nothing when the item ID is not in the item table.
    /// </summary>
    public bool Apply(int itemID, int userTeamNO, System.Action<RuleTeamItemData> onOK)
    {
        ItemTBLData data = ItemTBL.GetData(itemID);
        if (null == data)
            return false;

        selectData = null;
        onSelectOK = onOK;

        // For team-select packs the player list is filled through the team chooser's callback
        // rather than here, using the team entry's own itemID.
        if (data.IsSelectTeamCardPack())
        {
            uiTeamList.SetActive(true);
            uiTeamList.SetTeamList(data, userTeamNO);
            UIUtil.SetLabel(label_ItemDesc, 936463);
        }
        else
        {
            uiTeamList.SetActive(false);
            Apply(itemID);
            UIUtil.SetLabel(label_ItemDesc, 936430);
        }

        return true;
    }

    /// <summary>
    /// Tries the market player list first and the roster list only if that gave nothing. With no
    /// players at all the whole box is hidden and the title, count and selection are left as they
    /// were.
    /// </summary>
    void Apply(int itemID)
    {
        uiScrollView.RemoveAll();

        List<PlayerBase> lstPlayer = null;
        if (null == lstPlayer && false == Manage.Utility.GetMarketPlayerList(itemID, out lstPlayer))
        {
            Debug.LogFormat("GetMarketPlayerList not Exists {0}", itemID);
        }
        if (null == lstPlayer && false == Manage.Utility.GetRosterPlayerList(itemID, out lstPlayer))
        {
            Debug.LogFormat("GetRosterPlayerList not Exists {0}", itemID);
        }

        if (null == lstPlayer || 0 == lstPlayer.Count)
        {
            SetActive(false);
            return;
        }
        PlayerBase firstPlayer = null;
        for(int i = 0; i < lstPlayer.Count; i++)
        {
            PackagePlayerCardItemUI item = uiScrollView.AddItem<PackagePlayerCardItemUI>();
            if(null != item)
            {
                item.Apply(lstPlayer[i]);
                item.onSelectCard = OnClick_SelectPlayer;

                // The first player is remembered only if its card was created, and becomes the
                // initial selection in the detail view.
                if (0 == i)
                    firstPlayer = lstPlayer[i];
            }
        }

        RefreshScrollView();
        
        SetTitle(itemID);
        SetListCountInfo(lstPlayer.Count);
        OnClick_SelectPlayer(firstPlayer);
        // Prices requested here come back through the registered Refresh.
        SendActionPricePacket(lstPlayer);
    }

    /// <summary>
    /// Reads each card's price from the price cache keyed by player ID, enchant and break value.
    /// </summary>
    void Refresh()
    {
        for (int i = 0; i < uiScrollView.grid.transform.childCount; i++)
        {
            PackagePlayerCardItemUI item = uiScrollView.grid.GetChild(i).GetComponent<PackagePlayerCardItemUI>();
            if (null != item)
            {
                long price = Singleton<PlayerPriceManager>.Inst.Get(new PriceKey(item.PLAYER_ID, item.PLAYER_BASE.playerEnchant, item.PLAYER_BASE.breakValue));
                item.Refresh(price);
            }
        }
    }

    /// <summary>
    /// Line breaks in the item name become spaces before formatting: "\r\n" is replaced when
    /// present, otherwise "\n", so "Gold\nPack" becomes "Gold Pack". No title is set when the item
    /// is not in the table.
    /// </summary>
    void SetTitle(int itemID)
    {
        string itemName = string.Empty;
        ItemTBLData tbl = ItemTBL.GetData(itemID);
        if (null == tbl)
            return;
        else
            itemName = Manage.Utility.GetString(tbl.itemName);

        if (null != itemName && itemName.Contains("\r\n"))
        {
            itemName = itemName.Replace("\r\n", " ");
        }
        else if (null != itemName && itemName.Contains("\n"))
        {
            itemName = itemName.Replace("\n", " ");
        }
        
        string str = Manage.Utility.GetStringFormat(936427, itemName);

        if (null != uiBoxFrame)
            uiBoxFrame.SetTitleString(str);
    }

    void SetListCountInfo(int count)
    {
        UIUtil.SetLabel(label_PlayerCount, Manage.Utility.GetStringFormat(936429, count));
    }

    void SendActionPricePacket(List<PlayerBase> lst)
    {
        List<PriceKey> keys = new List<PriceKey>();

        foreach(PlayerBase pb in lst)
        {
            // Each key uses enchant 1 and break value 0 for the player.
            keys.Add(new PriceKey(pb.playerID, 1, 0));
        }

        Singleton<DataGlobalProtocol>.Inst.OnSend_R_AUCTION_BASEPRICE_EX(keys);
    }

    void RefreshScrollView()
    {
        uiScrollView.repositionNow = true;

        uiScrollView.ResetPosition();
        // Scrolling is enabled only with more than four cards, so a list of three stays fixed.
        uiScrollView.scrollView.enabled = uiScrollView.grid.transform.childCount > 4 ? true : false;
    }

    /// <summary>
    /// The same-id check runs before any card changes, and the caller updates uiPlayerInfo only
    /// afterwards, so clicking the player already shown leaves every highlight untouched.
    /// </summary>
    void SetActiveSelectItem(int playerID)
    {
        for (int i = 0; i < uiScrollView.grid.transform.childCount; i++)
        {
            PackagePlayerCardItemUI item = uiScrollView.grid.GetChild(i).GetComponent<PackagePlayerCardItemUI>();
            if (null != item)
            {
                if (null != uiPlayerInfo && uiPlayerInfo.playerID == playerID)  //동일한 id를 선택할 경우
                    return;

                if (item.PLAYER_ID == playerID)
                    item.SetSelect(true);
                else
                    item.SetSelect(false);
            }
        }
    }

    void OnClick_SelectPlayer(PlayerBase player)
    {
        if(null != player)
            SetActiveSelectItem(player.playerID);

        if (null != uiPlayerInfo)
            uiPlayerInfo.SetPlayerCardInfo(player);
    }

    /// <summary>
    /// Stored as the result for OnOK even when null; only non-null entries rebuild the list.
    /// </summary>
    void OnChange_SelectSubItem(RuleTeamItemData data)
    {
        selectData = data;

        if (null != data)
            Apply(data.itemID);
    }
}
