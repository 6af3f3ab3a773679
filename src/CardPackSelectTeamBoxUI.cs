/*
 * Shows a dialog where the player picks one team from the team list of a card pack item, and hands
 * the chosen team number back to the caller. Open activates the box through MainUI and calls
 * Apply. Apply stores the item, the starting team and the callback, sets the frame title, and
 * loads a Selector with the item's rule team entries, with OnChangeData as the Selector's change
 * callback. OnChangeData records selTeamNO and refreshes the nested info panel. OnClickOK hides
 * the box and passes selTeamNO to the callback. Clear empties the selector and drops the frame
 * reference and the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardPackSelectTeamBoxUI : UIBase
{
    /// <summary>
    /// Nested panel that shows the name, description and icon of the team entry now selected, plus
    /// a player list button; its Init and Clear do nothing.
    /// </summary>
    [System.Serializable]
    public class SelectedItemInfoUI
    {
        [SerializeField]
        Unit.ItemUnitUI itemUI;

        [SerializeField]
        UILabel label_ItemName;
        [SerializeField]
        UILabel label_Desc;
        [SerializeField]
        UILabel label_Quetion;

        [SerializeField]
        UIButton btn_PlayerList;

        public void Init()
        {
        }

        public void Clear()
        {
        }

		/// <summary>
		/// If the item table has no row for data.itemID, the labels and icon keep what they showed
		/// before, but the player list button is still updated below.
		/// </summary>
		public void SetItemInfo( RuleTeamItemData data )
		{
			ItemTBLData itemData = ItemTBL.GetData( data.itemID );
			if( itemData != null ) {
				UIUtil.SetLabel( label_ItemName, Manage.Utility.GetItemName( itemData.uID, 0 ) );
				UIUtil.SetLabel( label_Desc, Manage.Utility.GetString( itemData.itemDesc ) );
				if ( null != itemUI ) {
					itemUI.SetToolTip( null, false );
                    itemUI.SetItemIconPrefab( new UIResc( AppResc.uiItemIcon128 ) );
					itemUI.Apply( new ItemUnit( data.itemID ), false );
				}
			}

            SetPlayerListBtn( data.itemID );
        }
        /// <summary>
        /// 선수 명단 보기, 이동 버튼
        /// </summary>
        private void SetPlayerListBtn(int itemID)
        {
            // The button appears, captioned with string 936428, only for items in the market or
            // roster player list sets; for any other item it is hidden.
            if (Manage.Utility.IsMarketPlayerListItem(itemID) || Manage.Utility.IsRosterPlayerListItem(itemID))
            {
                UIUtil.SetActive(btn_PlayerList, true);
                UIUtil.SetButton(btn_PlayerList, true, Manage.Utility.GetString(936428));
            }
            else
            {
                UIUtil.SetActive(btn_PlayerList, false);
            }
        }
    }

    [SerializeField]
    Unit.StringUIs stringUIs;

    [SerializeField]
    SelectedItemInfoUI uiItemInfo;

    SmallBoxBaseFrameUI uiBoxFrame;

    System.Action<int> onClickOK;

    int useItemID;
    int selTeamNO;

    /// <summary>
    /// Holds the team entries and the current position. OnClickLeftTeam and OnClickRightTeam step
    /// it by -1 and +1.
    /// </summary>
    Selector<RuleTeamItemData> teamSelector = new Selector<RuleTeamItemData>(IndexUtil.Type.curcle);

    /// <summary>
    /// The instance is configured here and returned to the caller, or null if the box could not be
    /// opened.
    /// </summary>
    public static CardPackSelectTeamBoxUI Open(int itemID, int teamNO, System.Action<int> onOK)
    {
        CardPackSelectTeamBoxUI ui = MainUI.ActiveUI<CardPackSelectTeamBoxUI>(
                        UI.CardPackSelectTeamBoxUI,
                        new UIResc( "MailBox/CardPackSelectTeamBoxUI" ),
                        true
                        );

        if (null != ui)
        {
            ui.Apply(itemID, teamNO, onOK);
            ui.onClickOK = onOK;
        }
            
        return ui;
    }
        
    public static void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MainUI.InactiveUI<CardPackSelectTeamBoxUI>(UI.CardPackSelectTeamBoxUI);
    }

    public override void Init()
    {
        base.Init();
        uiItemInfo.Init();

        // May be null if the GameObject has no SmallBoxBaseFrameUI; SetTitle then leaves the title
        // untouched.
        uiBoxFrame = gameObject.GetComponent<SmallBoxBaseFrameUI>();

        Unit.StringUIs.SetLabel( stringUIs, 0, 936465 );
        Unit.StringUIs.SetLabel( stringUIs, 1, 936466 );
    }

    public override void Clear()
    {
        teamSelector.Clear();
        uiItemInfo.Clear();
        // Once cleared, the frame reference stays null until Init runs again.
        uiBoxFrame = null;
        onClickOK = null;
        base.Clear();
    }

    /// <summary>
    /// Closing goes through the static Close, so the cancel sound plays and MainUI deactivates the
    /// box; returning true reports it handled.
    /// </summary>
    public override bool Shuts()
    {
        Close();
        return true;
    }
    
    /// <summary>
    /// The fields are stored before the list is built, because building the list selects an entry
    /// and that selection overwrites selTeamNO.
    /// </summary>
    public void Apply(int itemID, int teamNO, System.Action<int> onOK)
    {
        onClickOK = onOK;
        useItemID = itemID;
        selTeamNO = teamNO;

        SetTitle( itemID );
        SetTeamList( itemID, teamNO );
    }

    void SetTitle( int itemID )
    {
        if( null != uiBoxFrame ) {
            ItemTBLData itemData = ItemTBL.GetData( itemID );
            // If the item row is missing, the title falls back to string 936464.
            uiBoxFrame.SetTitleString( itemData == null ? 936464 : itemData.itemName );
        }
    }


    /// <summary>
    /// The team list is found through the item's itemEffectValue. The scan keeps the last entry
    /// whose teamNO matches. For teams [3, 7, 7] and teamNO 7 it picks index 2; for teamNO 5 it
    /// stays at 0. The selector is applied and set to findIndex even when the list is null or
    /// empty.
    /// </summary>
    void SetTeamList(int itemID, int teamNO)
    {
        int findIndex = 0;
        List<RuleTeamItemData> listCardPackTeamData = null;

        ItemTBLData itemData = ItemTBL.GetData(itemID);
        listCardPackTeamData = RuleTeamItemListTBL.GetDataList(itemData.itemEffectValue);

        if (null != listCardPackTeamData && 0 < listCardPackTeamData.Count)
        {
            for (int cnt = 0; cnt < listCardPackTeamData.Count; cnt++)
            {
                RuleTeamItemData Data = listCardPackTeamData[cnt];
                if (Data.teamNO == teamNO)
                    findIndex = cnt;
            }
        }

        teamSelector.Apply(listCardPackTeamData, OnChangeData);
        teamSelector.SetChange(findIndex);
    }


    void OnChangeData(RuleTeamItemData data)
    {
        // A null entry changes nothing, so selTeamNO keeps its previous value.
        if (null == data)
            return;

        selTeamNO = data.teamNO;
        uiItemInfo.SetItemInfo(data);
    }

    /// <summary>
    /// 선수명단 리스트박스에서 팀 이동
    /// </summary>
    void OnChangeDataByListBox(RuleTeamItemData data)
    {
        if (null == data)
            return;

        // The panel and selTeamNO are updated only when the selector reports that it accepted the
        // entry.
        if(teamSelector.SetChange(data))
            OnChangeData(data);
    }


    public void OnClickOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Hides the box with SetActive rather than Close, so no cancel sound plays. selTeamNO is
        // the teamNO given to Open until a non-null selection replaces it.
        SetActive(false);

        if (null != onClickOK)
        {
            onClickOK(selTeamNO);
        }
    }

    public void OnClickClose()
    {
        Close();
    }

    public void OnClickLeftTeam()
    {
        teamSelector.AddChange(-1);
    }
        
    public void OnClickRightTeam()
    {
        teamSelector.AddChange(1);
    }

    public void OnClickPlayerList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Teams picked in the player list box return through OnChangeDataByListBox and move this
        // box's selector.
        PackagePlayerListBoxUI.Open(useItemID, selTeamNO, OnChangeDataByListBox);
    }
}
