/*
 * A shop list cell for one monthly pass. Setup resets it to a titled, unselected blank. Apply
 * stores the goods and either shows its price or, when the user holds a matching pass with time
 * left, adopts that pass's timer. Update then rewrites the price label every frame with the
 * remaining time, and shows the price again once the timer expires. Clicks mark the cell selected
 * and report its tag through onClick_Item.
 */
using UnityEngine;
using Manage;

public class MonthlyPassItemUI : UIBase {

	[SerializeField] private UITexture texture_item;
	[SerializeField] private UILabel label_Title;
	[SerializeField] private UISprite sprite_Select;
	[SerializeField] private UILabel label_Price;
	[SerializeField] private UISprite sprite_Price;
	[SerializeField] private GoodsPriceUI priceUI;

	private GoodsData goodsData;

	public delegate void dgOnClickItem( int order );
	public dgOnClickItem onClick_Item;
	public delegate void dgOnDarag();
	public dgOnDarag onDrag;

	/// <summary>
	/// Passed back through onClick_Item; it stays -1 unless the owner assigns it.
	/// </summary>
	public int tag = -1;

	private ExpireTimer timer = new ExpireTimer();

	/// <summary>
	/// The format follows the remaining time: 1 day 3 hours uses the day/hour string, 2 hours 10
	/// minutes the hour/minute string, and 40 minutes the minute/second string. While expired, the
	/// price is reapplied on every frame.
	/// </summary>
	private void Update() {
		if( timer.isExpire && goodsData != null ){
			UIUtil.SetColor( sprite_Price, CustomColor.Color_08 );
			priceUI.Apply( goodsData, goodsData.slotData[ 0 ] );
		} else if( 1.0 <= timer.totalDays ) {
			UIUtil.SetLabel( label_Price, string.Format( Utility.GetString( 936411 ), timer.days, timer.hours  ) );
		} else {
			if( 1.0 <= timer.totalHours )
				UIUtil.SetLabel( label_Price, string.Format( Utility.GetString( 936418 ), timer.hours, timer.minutes  ) );
			else
				UIUtil.SetLabel( label_Price, string.Format( Utility.GetString( 936419 ), timer.minutes, timer.seconds  ) );
		}

	}

	public void Setup( int stringID ) {
		UIUtil.SetEnable( sprite_Select, false );
		UIUtil.SetLabel( label_Title, stringID );
		UIUtil.SetColor( sprite_Price, CustomColor.Color_08 );
		UIUtil.SetLabel( label_Price, string.Empty );
		UIUtil.SetTexture( texture_item, null );
	}

	public void Apply( GoodsData data , ChargeMonthData monthlyData){
		if( data == null ){
			return;
		}
		goodsData = data;

		UIUtil.SetTexture( texture_item, Utility.GetItemIcon( monthlyData.itemIcon ) );

		// The lookup matches chargeTag against the user's pass IDs. If the returned timer's
		// totalSeconds is not positive, the plain price is shown instead of a countdown.
		ExpireTimer expireTimer = GetMonthlyPassDay( goodsData.chargeTag );
		if( 0 < expireTimer.totalSeconds ){
			UIUtil.SetColor( sprite_Price, CustomColor.Color_14 );
			timer = expireTimer;
		} else {
			UIUtil.SetColor( sprite_Price, CustomColor.Color_08 );
			priceUI.Apply( goodsData, goodsData.slotData[ 0 ] );
		}
	}

	/// <summary>
	/// A linear scan of the user's monthly pass list in which the first match wins. No match yields
	/// a new ExpireTimer.
	/// </summary>
	private ExpireTimer GetMonthlyPassDay( int UID ){
		foreach( MonthlyPassData data in UserBase.Inst.lstMonthlyData ){
			if( UID == data.monthlyPassID ) {
				return data.timer;
			}
		}
		return new ExpireTimer();
	}

	public void OnReleaseItem(){
		UIUtil.SetEnable( sprite_Select, false );
	}

	/// <summary>
	/// Only selects this cell; other cells are cleared through their own OnReleaseItem.
	/// </summary>
	public void OnClickItem(){
		UIUtil.SetEnable( sprite_Select, true );

		if( null != onClick_Item ){
			onClick_Item( tag );
		}
	}

	public void OnDrag(){
		if( onDrag != null ){
			onDrag();
		}
	}
}
