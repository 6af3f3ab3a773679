/*
 * Shows a scrollable list of player perfect-enchant items for one enchant level and reports the
 * chosen item. Open activates the box, and Apply rebuilds the rows from ItemManager's items of
 * that effect category whose effect value equals the level, skipping expired temporary items. Each
 * row reports clicks to OnSelectedItem, which stores selData and highlights the row with the same
 * unique ID. OK hands selData to onSelectOK and Cancel calls onSelectCancel, and both then hide
 * the box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerPerfectEnchantItemBoxUI : UIBase
{
    #region Define

    #endregion

    #region Delegate & Event

    /// <summary>
    /// OnClickOK always passes true as the second argument, and the item is null when nothing was
    /// selected.
    /// </summary>
    public Action<ItemData, bool> onSelectOK;
    public Action onSelectCancel;

    #endregion

    #region UI Binder

    [SerializeField] private Unit.ScrollViewUI unit_ScrollView;

    #endregion

    #region Properties

    /// <summary>
    /// Created in Init and refilled by Apply, holding the rows in the order they were added.
    /// </summary>
    public List<PlayerPerfectEnchantItemUI> lstPerfectItems { get; private set; }
    public ItemData selData { get; private set; }
    #endregion

    #region UI Functions

    public static PlayerPerfectEnchantItemBoxUI Open( int playerEnchant )
    {
        PlayerPerfectEnchantItemBoxUI ui = MainUI.ActiveUI<PlayerPerfectEnchantItemBoxUI>( UI.PlayerPerfectEnchantItemBoxUI, new UIResc( "BoxUI/PlayerPerfectEnchantItemBox/PlayerPerfectEnchantItemBoxUI" ) );

        if ( null != ui )
        {
            ui.Apply( playerEnchant );;
        }

        return ui;
    }

    public static void Refresh()
    {
        PlayerPerfectEnchantItemBoxUI ui = MainUI.GetUI<PlayerPerfectEnchantItemBoxUI>( UI.PlayerPerfectEnchantItemBoxUI );

        if ( null != ui )
            ui.RefreshUI();
    }

    public static void Close()
    {
        PlayerPerfectEnchantItemBoxUI ui = MainUI.GetUI<PlayerPerfectEnchantItemBoxUI>( UI.PlayerPerfectEnchantItemBoxUI );

        if ( null != ui )
        {
            ui.OnClose();
        }
    }

    #region UIBase
    public override void Init()
    {
        base.Init();

        unit_ScrollView.Init();

        lstPerfectItems = new List<PlayerPerfectEnchantItemUI>();
        
        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
        unit_ScrollView.RemoveAll();
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }
    #endregion UIBase

    #region Intialize
    public void Apply( int enchant)
    {        
        // Clearing also resets selData, so every apply starts with no row selected.
        ClearList();

        List<ItemData> lstTemp = GetItemDataList( enchant );

        foreach ( ItemData data in lstTemp )
        {
            // Only rows the scroll view actually returns are set up and tracked; a null row is
            // skipped.
            PlayerPerfectEnchantItemUI ui = unit_ScrollView.AddItem<PlayerPerfectEnchantItemUI>();
            if ( null != ui )
            {
                ui.Init();                

                ui.Apply( data );
                ui.onSelectItem = OnSelectedItem;
                lstPerfectItems.Add( ui );
            }
        }       

        // With selData cleared this turns every highlight off.
        this.RefreshUI();

        unit_ScrollView.Reposition();
        unit_ScrollView.ResetPosition();
    }
    #endregion Intialize

    public void RefreshUI()
    {
        SetSelected();
    }

    private void ClearList()
    {
        if ( null != unit_ScrollView )
        {
            unit_ScrollView.RemoveAll();
            unit_ScrollView.Reposition();
        }

        if ( null != lstPerfectItems )
            lstPerfectItems.Clear();

        selData = null;        
    }

    private void OnSelectedItem( ItemData itData )
    {
        selData = itData;
        SetSelected();
    }

    private void SetSelected()
    {
        if ( null != lstPerfectItems && 0 < lstPerfectItems.Count )
        {
            foreach ( PlayerPerfectEnchantItemUI ui in lstPerfectItems )
            {
                // Rows are matched by unique ID, so only the selected item's row is highlighted
                // and all others are switched off.
                bool selected = selData != null ? ui.itemUniqueID.Equals( selData.nUniqueID ) : false;
                ui.SetSelected( selected );
            }
        }
    }

    /// <summary>
    /// Returns an empty list when the gather fails or nothing matches; for example an enchant of 5
    /// keeps only items whose nItemEffValue is 5.
    /// </summary>
    private List<ItemData> GetItemDataList(int enchat)
    {
        List<ItemData> lstResult = new List<ItemData>();

        List<ItemData> lstItems = null;
        if ( Singleton<ItemManager>.Inst.GatherItemByEffCategory( ITEM_EFFECT_CATEGORY.PlayerPerfectEnchant, out lstItems ) )
        {
            foreach ( ItemData data in lstItems )
            {
                if ( data.nItemEffValue.Equals( enchat ) )
                {
                    //# 유한시간 모두 만료되면 제외.
                    if ( data.isTemporary && data.isExpire )
                        continue;

                    lstResult.Add( data );
                }                    
            }
        }

        return lstResult;
    }

    #region Static UI

    private void SetStaticUI()
    {                        
        UIUtil.SetLabel( this.transform, "LabelGx_ETCDesc", 926208 );
        UIUtil.SetLabel( this.transform, "LabelGx_NameOK", 900081 );
        UIUtil.SetLabel( this.transform, "LabelGx_NameCancel", 900082 );
    }
    #endregion

    #endregion

    #region OnClick

    public void OnClose()
    {
        SetActive( false );
    }

    public void OnClickOK()
    {
        // The callback runs before the box hides.
        if ( null != onSelectOK )
            onSelectOK( selData, true );

        OnClose();
    }

    public void OnClickCancel()
    {
        if ( null != onSelectCancel )
            onSelectCancel();

        OnClose();
    }

    #endregion

}
