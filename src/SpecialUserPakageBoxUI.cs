/*
 * A popup listing up to two comeback packages. Setup sets the title from the user's daily case,
 * creates or clears the pooled list, allocates a two-slot goods array and sets the withdrawal
 * notice. Apply must run after Setup, since it fills that array and spawns one element for each
 * goods entry tagged 0 or 1. An element's buy click returns the chargeTag, which Purchase uses as
 * a PACKAGE_TYPE to index the array; the box closes when the purchase call returns true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpecialUserPakageBoxUI : UIBase {
	[SerializeField] protected GameObject withdrawalGroup;
	[SerializeField] protected UILabel label_withdrawal;
	[SerializeField] protected UIGrid grid_List;
	[SerializeField] private GameObject prefab_Item;

	private GameObjectPool goPool_List;
	private GoodsData[] goodsData;

	public bool isReturnUser{get;private set;}

	/// <summary>
	/// Package and FullPackage equal the chargeTag indices 0 and 1 used in goodsData.
	/// </summary>
	public enum PACKAGE_TYPE {
		Package = 0,
		FullPackage,
		Max
	}

	private string countryCode{
		get{
			return DraveLio.Session.GetInstance().GetCountryCode();
		}
	}

	#region [UI] Init
	/// <summary>
	/// Closing by this path plays the cancel sound, hides the box and reports true.
	/// </summary>
	public override bool Shuts() {
		OnClose();
		return true;
	}

	protected void OnClose() {
		AppSound.PlayUISound( UIEffectSound.Cancel );
		UIUtil.SetActive( this, false );
	}

	public void Setup( bool isReturnUser = false ) {
		var smallBoxBaseFrameUI = gameObject.GetComponent<SmallBoxBaseFrameUI>();
		if( smallBoxBaseFrameUI != null) {
			if( UserBase.Inst.newDailyData.userCase == 1 ) {
				smallBoxBaseFrameUI.SetTitleString(936380);
			} else {
				smallBoxBaseFrameUI.SetTitleString(936381);
			}
		}

		if( null == goPool_List ) {
			// The pool is created once. Later Setups return the grid's pooled children instead, so
			// repeated opens do not stack old elements.
			goPool_List = GameObjectPool.MakeComponent( gameObject, prefab_Item, 2, 2 );
		} else {
			goPool_List.Remove( grid_List.gameObject );
		}
		// A fresh array on each Setup drops the previous goods. A slot stays null when no goods
		// entry carries that tag.
		goodsData = new GoodsData[ 2 ];
		this.isReturnUser = isReturnUser;
		Setup_Withdrawal();
	 }

	private void Setup_Withdrawal(){
		// Outside SYVIZO builds, the notice shows only for CYVERA with the English language
		// setting.
		if( !Config.isSYVIZO ){
			if( Config.isCYVERA && GameSetting.Language == GameSetting.LANGUAGE.ENG ){
				UIUtil.SetActive( withdrawalGroup, true );
				UIUtil.SetLabel( label_withdrawal, 936331 );
			} else {
				UIUtil.SetActive( withdrawalGroup, false );
			}
		} else {
			// For SYVIZO the notice shows only when the session country code is "KR".
			UIUtil.SetActive( withdrawalGroup, countryCode != null && countryCode.Equals("KR") ? true : false );
			UIUtil.SetLabel( label_withdrawal, 936331 );
		}
	}
	#endregion

	public void Apply() {
		List< GoodsData > goodsList = GoodsManager.Inst.GetGoodsList( GoodsCategory.ComebackPakage );
		// A null list leaves the box as it is, while an empty list shows a message and closes the
		// box.
		if( goodsList == null ) {
			return;
		}

		if( goodsList.Count < 1 ) {
			MessageUI.Active( 936390, -1f, true, false, null );
			OnClose();
			return;
		}

		foreach( GoodsData goods in goodsList ) {
			// Tags outside 0..1 are skipped. A repeated tag overwrites its array slot but still
			// adds another element.
			if( 0 <= goods.chargeTag && goods.chargeTag < 2 ) {
				goodsData[ goods.chargeTag ] = goods;
				GameObject go = goPool_List.AddChild( grid_List.gameObject );
				NewUserPackage_Element element = go.GetComponent<NewUserPackage_Element>();
				element.Apply( goods, OnClickBuy );
			}
		}

		grid_List.Reposition();
	}

	private void OnClickBuy( int type ) {
		AppSound.PlayUISound( UIEffectSound.Ok );
		Purchase( ( PACKAGE_TYPE )type );
	}

	protected void Purchase( PACKAGE_TYPE type ) {
		// goodsData is null until Setup runs. A slot with no goods passes null to
		// PurchaseManager.Purchase.
		if( goodsData == null) {
			return;
		}

		if( PurchaseManager.Purchase( goodsData[ ( int )type ] ) == true ) {
			UIUtil.SetActive( this, false );
		}
	}
	
	
}
