/*
 * Runs the main inventory panel: the filtered item list, details of the selected item, and the
 * use, delete, move and player list buttons. The scene passes in four callbacks through Apply, and
 * every server request goes through them. Refresh switches the empty-state groups, fills the list,
 * then selects the same item object again if it is still listed, otherwise the first item.
 * OnSelect sets up the buttons and the use count. OnUse routes the item to a move, a staff option
 * box, a team card pack box, a piece-to-gold confirmation or a direct use. The later confirmation
 * callbacks read the SelectedItemData and UseItemCount current at that time.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class InventoryGroupUI : UIBase
{
    /// <summary>
    /// Start writes label[1] to label[7] and OnSelect writes label[8], so the array needs at least
    /// nine entries.
    /// </summary>
    [SerializeField]
    UILabel[] label;
    [SerializeField]
    UILabel label_Empty;

    [SerializeField]
    UILabel label_SelectItemTitle;
    [SerializeField]
    UILabel label_SelectItemDesc;
    [SerializeField]
    UILabel label_RemainTime;

    //사용하기
    [SerializeField]
    UIButton button_UseBtn;

    [SerializeField]
    GameObject goMuiltUse;

    //삭제하기
    [SerializeField]
    UIButton button_deleteBtn;

    [SerializeField]
    GameObject SelectItemGroup;

    [SerializeField]
    GameObject nullItemGroup;

    [SerializeField]
    UIToggle[] toggle;

    [SerializeField]
    InventoryListUI uiInventList;

    [SerializeField]
    Unit.ItemUnitUI itemUI;

    System.Action<ITEM_FILTER_TYPE> typeAction;
    Action<int, int> deleteAction;
    Action<int, int, int, int> useAction;
    Action<ITEM_EFFECT_CATEGORY> moveAction;

    //Info.
    ItemData SelectedItemData;

    /// <summary>
    /// Computed in OnSelect and again in OnUse, then read by the use confirmation callbacks.
    /// </summary>
    int UseItemCount;

    /// <summary>
    /// True only while OnUseOnlyOne runs OnUse.
    /// </summary>
    bool bOnlyOneUse;

    [SerializeField]
    UIButton btn_PlayerList;

    public override void Init()
    {
        base.Init();
        
        if (null != uiInventList)
        {
            uiInventList.Init();
            // A click on a list cell selects that item; when scrolling finishes, the highlight is
            // applied again.
            uiInventList.onClickItem = OnSelect;
            uiInventList.onScrollFinish = OnScrollFinish;
        }
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void Start()
    {
        // Fixed captions and colors for the static labels.
        UIUtil.SetLabel(label[1], 981010);
        UIUtil.SetColor(label[1], ContentsColorTBL.GetColor(ContentsColor.WhiteStyle01));

        UIUtil.SetLabel(label[2], 981011);
        UIUtil.SetColor(label[2], ContentsColorTBL.GetColor(ContentsColor.WhiteStyle01));

        UIUtil.SetLabel(label[3], 981012);
        UIUtil.SetColor(label[3], ContentsColorTBL.GetColor(ContentsColor.WhiteStyle01));

        UIUtil.SetLabel(label[4], 981016);
        UIUtil.SetColor(label[4], ContentsColorTBL.GetColor(ContentsColor.WhiteStyle01));

        UIUtil.SetLabel(label[5], 981018);
        UIUtil.SetLabel(label[6], 981017);

        UIUtil.SetLabel(label[7], 975011);
        UIUtil.SetLabel(label_Empty, 981014);

        UIUtil.SetColor(label_SelectItemTitle, ContentsColorTBL.GetColor(ContentsColor.Default));
        UIUtil.SetColor(label_SelectItemDesc, ContentsColorTBL.GetColor(ContentsColor.Default));
    }

    void Update()
    {
        SetRemainTime();
    }

    public void Apply(System.Action<ITEM_FILTER_TYPE> _typeAction, Action<int, int> _deleteAction, Action<int, int, int, int> _useAction, Action<ITEM_EFFECT_CATEGORY> _moveAction)
    {
        typeAction = _typeAction;
        deleteAction = _deleteAction;
        useAction = _useAction;
        moveAction = _moveAction;
    }

    /// <summary>
    /// Matching is by reference, so a list that holds a different object for the same item falls
    /// back to the first entry. After a delete or a confirmed use, SelectedItemData is null, so the
    /// first entry is chosen. An empty or null list selects nothing and leaves SelectedItemData as
    /// it was.
    /// </summary>
    void SetSelect(List<ItemData> dataList)
    {
        int selectNumber = -1;
        
        bool isRefresh = dataList != null && 0 < dataList.Count;
        if (SelectedItemData != null && isRefresh)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (SelectedItemData != null && SelectedItemData == dataList[i])
                {
                    selectNumber = i;
                }
            }
        }

        if (dataList != null && 0 < dataList.Count)
        {
            OnSelect(selectNumber == -1 ? dataList[0] : dataList[selectNumber]);
        }
    }

    /// <summary>
    /// Called every frame. Once a temporary item expires, its use button is disabled and the
    /// multi-use group is hidden.
    /// </summary>
    void SetRemainTime()
    {
        if (null == SelectedItemData)
            return;

        if (SelectedItemData.isTemporary)
        {
            if (false == SelectedItemData.nExpireTimer.isExpire )
            {
                UIUtil.SetLabel( label_RemainTime, Manage.Utility.ToExpireTimerStringStyle2( ref SelectedItemData.nExpireTimer ) );
                UIUtil.SetColor(label_RemainTime, ContentsColorTBL.GetColor(ContentsColor.BlueStyle01));
            }
            else
            {
                UIUtil.SetLabel(label_RemainTime, 926217);
                UIUtil.SetColor(label_RemainTime, ContentsColorTBL.GetColor(ContentsColor.RedStyle01));
                UIUtil.SetButtonEnable(button_UseBtn, false);               
                UIUtil.SetActive(goMuiltUse, false);
            }
        }
    }

    public void Refresh(List<ItemData> dataList)
    {
        bool isData = dataList != null && 0 < dataList.Count;

        UIUtil.SetActive(label_Empty, !isData);
        UIUtil.SetActive(nullItemGroup, !isData);
        UIUtil.SetActive(SelectItemGroup, isData);
        UIUtil.SetActive(uiInventList, isData);
    
        UIUtil.SetLabel(label_SelectItemDesc, 981013);

        if (isData)
        {
            uiInventList.Apply(dataList);
        }
        else
        {
            // With no items, use and delete are disabled, but SelectedItemData is not cleared.
            UIUtil.SetActive(button_UseBtn, true);
            UIUtil.SetActive(goMuiltUse, false);


            button_UseBtn.isEnabled = false;
            button_deleteBtn.isEnabled = false;        
        }

        SetSelect(dataList);
    }

    public void OnSelect(ItemData data)
    {
        // Each selection starts from a single, disabled use button and an enabled delete button.
        // If the item has no table row, the method returns early and the title, description and
        // icon keep their old values.
        UIUtil.SetActive(button_UseBtn, true);
        UIUtil.SetActive(goMuiltUse, false);

        SelectedItemData = data;
        
        button_UseBtn.isEnabled = false;
        button_deleteBtn.isEnabled = true;

        ItemTBLData itemData = Manage.Utility.GetItemData(SelectedItemData.nItemID);

        if (itemData == null ) return;

        InvenItemConfig moveInfo = InvenItemConfigTBL.GetData((ITEM_EFFECT_CATEGORY)data.nItemEffCategory);
        if (null != moveInfo)
        {
            // Usability comes from the category config; with no config row the use button stays
            // disabled.
            button_UseBtn.isEnabled = moveInfo.isUsable;
        }

        if( null != moveInfo && moveInfo.isUsable && false == moveInfo.isMovable )
        {
            // A random card pack whose package has a packageCount of 1 raises the cap to 5.
            byte maxUseCount = moveInfo.maxUseCount;
            if( itemData.itemEffectCategory == (int)ITEM_EFFECT_CATEGORY.RANDDOM_CARDPACK_USE )
            {
                var listPlayerPack =  RulePackageTBL.GetData(itemData.itemEffectValue);
                if(listPlayerPack != null && listPlayerPack.packageCount == 1 )
                {
                    maxUseCount = 5 ;
                }
            }
            
            // The stack count is clamped to the range 0 to min(10, cap). A stack of 7 with cap 3
            // gives 3; the same stack of a single-package random pack gives 5; a stack of 12 with
            // cap 20 gives 10.
            UseItemCount = Mathf.Clamp(SelectedItemData.nStackCount, 0, Mathf.Min(10, maxUseCount));
            // When more than one can be used and the item is not a piece-to-gold item, the
            // multi-use group replaces the single button, and label[8] shows the count.
            if (itemData.itemEffectCategory != (int)ITEM_EFFECT_CATEGORY.REWARD_CHANGE_PIECETOGOLD && UseItemCount > 1)
            {
                UIUtil.SetActive(button_UseBtn, false);
                UIUtil.SetActive(goMuiltUse, true);
                UIUtil.SetLabel(label[8], Manage.Utility.GetStringFormat(975012, UseItemCount));
            }
        }

        uiInventList.CheckSelect(data);

        ItemTBLData _itemTBLData = ItemTBL.GetData(data.nItemID);

        UIUtil.SetLabel(label_SelectItemTitle, _itemTBLData.itemName);
        UIUtil.SetLabel(label_SelectItemDesc, _itemTBLData.itemDesc);

        UIUtil.SetActive(label_RemainTime, SelectedItemData.isTemporary);

        if (null != itemUI)
        {
            itemUI.SetToolTip(Singleton<ItemToolTip>.Inst, false);
            itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128));
            itemUI.Apply(new ItemUnit (data.nItemID, data.nStackCount));
        }

        SetPlayerListBtn();
    }

    private void OnScrollFinish()
    {
        if (null != uiInventList)
        {
            uiInventList.CheckSelect(SelectedItemData);
        }
    }

    /// <summary>
    /// The flag makes OnUse force UseItemCount to 1. It is reset afterwards, but the count of 1
    /// stays in place for any box the call opened.
    /// </summary>
    public void OnUseOnlyOne()
    {
        bOnlyOneUse = true;
        OnUse();
        bOnlyOneUse = false;
    }

    /// <summary>
    /// 사용하기
    /// </summary>
    public void OnUse()
    {
        // The sound plays before any check, even when nothing is used.
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (SelectedItemData == null ) return;
        
        ItemTBLData itemData = Manage.Utility.GetItemData(SelectedItemData.nItemID);
        if (itemData == null ) return;

        InvenItemConfig moveInfo = InvenItemConfigTBL.GetData((ITEM_EFFECT_CATEGORY)itemData.itemEffectCategory);
        if (null == moveInfo || false == moveInfo.isUsable)
            return;

        // A movable item asks for confirmation only when its config has a title string
        // (titleStringID above 0); otherwise it moves at once.
        if (true == moveInfo.isMovable)
        {
            if (0 < moveInfo.titleStringID)
            {
                MessageBoxUI.Open(MsgType.OkCancel, OnMove_Ok, NotiType.Question, null, Manage.Utility.GetStringFormat(981032, Manage.Utility.GetString(moveInfo.sceneStringID)), Manage.Utility.GetString(moveInfo.titleStringID), null );
            }
            else
            {
                OnMove_Ok(MsgID.Ok);
            }
        }
        else
        {
            // The cap is worked out again here, with the same rule as OnSelect, from the current
            // stack count.
            byte maxUseCount = moveInfo.maxUseCount;
            if( itemData.itemEffectCategory == (int)ITEM_EFFECT_CATEGORY.RANDDOM_CARDPACK_USE )
            {
                var listPlayerPack =  RulePackageTBL.GetData(itemData.itemEffectValue);
                if(listPlayerPack != null && listPlayerPack.packageCount == 1 )
                {
                    maxUseCount = 5 ;
                }
            }
            UseItemCount = Mathf.Clamp(SelectedItemData.nStackCount, 0, Mathf.Min(10, maxUseCount));
            if (bOnlyOneUse == true)
            {
                UseItemCount = 1;
            }

            // Branches are checked in order: staff option items, team-select card packs,
            // piece-to-gold items, then a direct use.
            if (true == itemData.IsStaffOptionSelect())
            {
                StaffItemUseBoxUI.Open(SelectedItemData.nItemID, OnStaffItemUse_Ok);
            }
            else if (true== itemData.IsSelectTeamCardPack())
            {
                CardPackSelectTeamBoxUI.Open(SelectedItemData.nItemID, Singleton<UserBase>.Inst.TeamNo, OnSelectTeamPackUse_Ok );
            }
            else if (itemData.itemEffectCategory == (int)ITEM_EFFECT_CATEGORY.REWARD_CHANGE_PIECETOGOLD)
            {
                //선수조각 스페셜 이벤트 체크
                SpecialEvent e = Singleton<DynamicEventManager>.Inst.GetEventData<SpecialEvent>(DynamicEvent.Type.PlayerPiece);
                // If the player piece special event's value matches this item's effect value, the
                // item is used without confirmation. Otherwise a confirmation shows the cost:
                // UseItemCount times PieceExchangeGold, so 3 items at a rate of 100 show 300.
                if (e != null && e.value == itemData.itemEffectValue)
                {
                    useAction(SelectedItemData.nUniqueID, UseItemCount, 0, 0);
                }
                else
                {
                    int JewelForUse = UseItemCount * GameCommonTBL.GetData(GameCommonData.PieceExchangeGold);
                    MessageBoxUI.Open(MsgType.OkCancel, OnInvenUse_Ok, NotiType.Question, 0, 981020, 0, 0, -1, JewelForUse);
                }
            }
            else
            {
                useAction(SelectedItemData.nUniqueID, UseItemCount, 0, 0);
            }
        }
    }

    void OnMove_Ok( MsgID id )
    {
        if( MsgID.Ok == id ) {
            ItemTBLData itemData = Manage.Utility.GetItemData(SelectedItemData.nItemID);
            moveAction((ITEM_EFFECT_CATEGORY)itemData.itemEffectCategory);
        }
        
    }

    void OnInvenUse_Ok( MsgID id )
    {
        if( MsgID.Ok == id )
        {
            useAction(SelectedItemData.nUniqueID, UseItemCount, 0, 0);
            // Clearing the selection makes the next Refresh select the first item. Only this
            // confirmation path clears it.
            SelectedItemData = null;
        }        
    }

    void OnStaffItemUse_Ok( int year, int team )
    {
        // The staff box's year and team go out as the two option values.
        useAction( SelectedItemData.nUniqueID, UseItemCount, year, team );
    }

    void OnSelectTeamPackUse_Ok( int team )
    {
        // The chosen team goes out as the second option value, with 0 as the first.
        useAction( SelectedItemData.nUniqueID, UseItemCount, 0, team );
    }


    /// <summary>
    /// 삭제하기
    /// </summary>
    public void OnDelete()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (SelectedItemData == null) return;
        ItemTBLData itemData = Manage.Utility.GetItemData(SelectedItemData.nItemID);
        if (itemData == null) return;
        
        // The dialog shows the whole stack, and a confirmed delete removes the whole stack count.
        MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, SelectedItemData.nItemID, SelectedItemData.nStackCount, MsgType.OkCancel, OnInvenDelete_Ok, NotiType.Question,
                                       string.Format("{0} {1}", Manage.Utility.GetString(981016), Manage.Utility.GetString(981017)), Manage.Utility.GetString(981021));
    }
    
    public void OnInvenDelete_Ok( MsgID id )
    {
        if( MsgID.Ok == id ) {
            deleteAction(SelectedItemData.nUniqueID, SelectedItemData.nStackCount);
            SelectedItemData = null;
        }
    }

    public void OnPackage()
    {
        // Each filter button sends one ITEM_FILTER_TYPE; the scene's handler toggles that bit and
        // refreshes the list.
        typeAction(ITEM_FILTER_TYPE.Package);
    }

    public void OnPlayer()
    {
        typeAction(ITEM_FILTER_TYPE.RandomPack);
    }

    public void OnEquip()
    {
        typeAction(ITEM_FILTER_TYPE.Equip);
    }

    public void OnItem()
    {
        typeAction(ITEM_FILTER_TYPE.Item);
    }

    /// <summary> 
    /// 선수 명단 보기, 이동 버튼
    /// </summary>
    private void SetPlayerListBtn()
    {
        // Uses the same market or roster rule as the team box, plus hiding the button when nothing
        // is selected.
        if (SelectedItemData == null)
        {
            UIUtil.SetActive(btn_PlayerList, false);
            return;
        }
        if (Manage.Utility.IsMarketPlayerListItem(SelectedItemData.nItemID) || Manage.Utility.IsRosterPlayerListItem(SelectedItemData.nItemID))
        {
            UIUtil.SetActive(btn_PlayerList, true);
            UIUtil.SetButton(btn_PlayerList, true, Manage.Utility.GetString(936428));
        }
        else
        {
            UIUtil.SetActive(btn_PlayerList, false);
        }
    }

    public void OnClick_PlayerList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Opens with team 0 and no callback, so a choice made in the list box does not come back
        // to this panel.
        PackagePlayerListBoxUI.Open(SelectedItemData.nItemID, 0, null);
    }
}
