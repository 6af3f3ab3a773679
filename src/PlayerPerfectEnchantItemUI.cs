/*
 * Displays one perfect-enchant item row with icon, name, expiry and count, and reports clicks to
 * its owner. Apply stores the item, looks up its table data and fills each field; Update then
 * rewrites the expiry label every frame while the row is valid. Pressing the tooltip sets isPress,
 * which blocks item clicks until the tooltip is released.
 */
using UnityEngine;
using System;

public class PlayerPerfectEnchantItemUI : UIBase
{
    #region Define

    #endregion

    #region Delegate & Event

    public Action<ItemData> onSelectItem;    

    #endregion

    #region UI Binder

    [SerializeField] private Unit.ItemUnitUI uiItemUnit;    
    [SerializeField] private UILabel label_ItemName;
    [SerializeField] private UILabel label_ExpireTime;
    [SerializeField] private UILabel label_ItemCount;
    [SerializeField] private UISprite sprite_Selected;
    [SerializeField] private GameObject tooltipRoot;

    #endregion

    #region Properties

    public ItemData itemData { get; private set; }
    /// <summary>
    /// These derived values read 0 when no item is set.
    /// </summary>
    public int itemUniqueID { get { return itemData != null ? itemData.nUniqueID : 0; } }
    public int itemID { get { return itemData != null ? itemData.nItemID : 0; } }
    public int itemCount { get { return itemData != null ? itemData.nStackCount : 0; } }
    public ItemTBLData itemTBLData { get; private set; }
    /// <summary>
    /// Requires both the item and its table entry, so an item ID missing from ItemTBL leaves the
    /// name and count unfilled and the expiry on its placeholder string.
    /// </summary>
    public bool isValid { get { return itemData != null && null != itemTBLData; } }

    public bool isPress { get; private set; }

    #endregion

    #region UIBase
    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel( this.transform, "LabelGx_CountDesc", 926201 ); 
    }
    #endregion UIBase

    public void Apply( ItemData data )
    {
        itemData = data;
        // The table lookup runs only for a non-null item.
        itemTBLData = itemData != null ? ItemTBL.GetData( itemData.nItemID ) : null;

        SetItemIcon();
        SetItemName();
        SetItemExpireTime();
        SetItemCount();
    }
	
	/// <summary>
	/// Rewriting the label every frame keeps the expiry text current while the row is shown.
	/// </summary>
	void Update ()
    {
        if ( isValid )
        {
            SetItemExpireTime();
        }
	}

    #region Initialize
    private void SetItemName()
    {
        if ( isValid )
        {
            UIUtil.SetLabel( label_ItemName, itemTBLData.itemName );
        }
    }
    private void SetItemExpireTime()
    {
        // The placeholder string is written first, so an invalid row still shows it.
        UIUtil.SetLabel( label_ExpireTime, Manage.Utility.GetString( 926207 ) );

        if ( isValid )
        {
            // 만료시간 설정
            UIUtil.SetLabel( label_ExpireTime, itemData.GetExpireTime() );

            // Only temporary items that have expired get this color.
            if ( itemData.isTemporary && itemData.isExpire )
            {
                UIUtil.SetColor( label_ExpireTime, ContentsColorTBL.GetColor( 14 ) );
            }           
        }        
    }
    private void SetItemCount()
    {
        if ( isValid )
        {
            UIUtil.SetLabel( label_ItemCount, Manage.Utility.GetStringFormat( 926202, itemCount ) );
        }        
    }
    private void SetItemIcon()
    {
        if ( null != uiItemUnit )
        {
            uiItemUnit.SetViewer( new Unit.ItemUnitUI.Viewer( true, true, 0.0f ) );
            uiItemUnit.SetItemIconPrefab( new UIResc( AppResc.uiItemIconCMK128 ), false );
            // Runs even without an item, using ID 0 and count 0.
            uiItemUnit.Apply( new ItemUnit( itemID, itemCount ), true );
        }
    }
    #endregion            

    public void SetSelected( bool active )
    {
        UIUtil.SetActive( sprite_Selected, active );        
    }


    #region OnClick

    /// <summary>
    /// Ignored while a tooltip press is active.
    /// </summary>
    public void OnClickItem()
    {
        if ( isPress )
            return;

        AppSound.PlayUISound( UIEffectSound.MenuSelect );

        if ( null != onSelectItem )
            onSelectItem( itemData );
    }

    public void OnPressEquipTooltip()
    {
        if ( null != uiItemUnit )
        {
            uiItemUnit.OnShowToolTip( tooltipRoot );

            // Set only when the item unit exists, so a missing unit never blocks clicks.
            isPress = true;
        }
    }

    public void OnReleaseEquipTooltip()
    {
        if ( null != uiItemUnit )
        {
            uiItemUnit.OnHideToolTip();

            isPress = false;
        }
    }
    #endregion
}
