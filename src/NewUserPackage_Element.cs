/*
 * One purchasable entry in the user package box. Apply stores the goods and the buy callback, then
 * sets the banner, the price or unavailable state, the mileage bonus line and the player list
 * button. OnClickBuy reports the goods' chargeTag once and then clears the callback, so later
 * clicks do nothing until Apply runs again.
 */
using System;
using UnityEngine;
using Manage;


public class NewUserPackage_Element : UIBase {

	[SerializeField] private UISprite sprite_Banner;
	[SerializeField] private GameObject bonus_Group;
	[SerializeField] private UILabel label_Cost;
	[SerializeField] private UILabel label_Mileage;
	[SerializeField] private UIButton btn_Buy;
	[SerializeField] private UIButton btn_PlayerList;

	private Action<int> onClickBuy;
	private GoodsData goodsData;

	public void Apply( GoodsData goods, Action<int> buy ) {
		onClickBuy = buy;
		goodsData = goods;
		Apply_Banner( goods );
		Apply_Cost( goods );
		Apply_Bonus( goods );
		Apply_PlayerListBtn(goods);
	}

	public void OnClickBuy( ) {
		if( onClickBuy != null ) {
			onClickBuy( goodsData.chargeTag );
		}
		onClickBuy = null;
	}

	private void Apply_Banner( GoodsData goods ) {
		// subCategory 1 selects image set 2 and any other value selects set 1; chargeTag picks the
		// image within that set.
		AppAtlas.Utility.SetEventBanner( sprite_Banner, CommonShopImageTBL.GetImageName( goods.subCategory == 1 ? 2 : 1, goods.chargeTag ), false );
	}

	private void Apply_Cost( GoodsData goods ) {
		// Buying is allowed only for personal-count goods with purchases left, for example
		// limitNowCount 0 of limitCount 1. Otherwise the button is disabled and a fixed string
		// replaces the cost.
		if( GoodsEventType.PersonalCount == goods.eventType
			&& goods.limitNowCount < goods.limitCount ) {
			btn_Buy.isEnabled = true;
			NewChargeData cData = ChargeTBL.GetData( goods.chargeID, AppConfig.goodsMarket );
			// When the charge data or store product is missing, the button stays enabled and the
			// cost label keeps its previous text.
			if( cData == null ){
				return ;
			}
			Garlania.IAP.Product pd = GoodsManager.Inst.ProductInfo( cData.itemID );
			if( pd == null ){
				return ;
			}
			UIUtil.SetLabel( label_Cost, pd.GetUseMoney( Config.isSYVIZO ) );
		} else {
			btn_Buy.isEnabled = false;
			UIUtil.SetLabel( label_Cost, 936334 );
		}
	}

	private void Apply_Bonus( GoodsData goods ) {
		// A positive mileage bonus is shown as formatted money; zero or less hides the whole bonus
		// group.
		if( goods.slotData[ 0 ].bonusMileage > 0 ) {
			UIUtil.SetLabel( label_Mileage, string.Format( Utility.GetString( 936505 ), Utility.GetMoneyText( goods.slotData[ 0 ].bonusMileage ) ) );
		} else {
			UIUtil.SetActive( bonus_Group, false );
		}
	}

	private void Apply_PlayerListBtn( GoodsData goods ){
		if (goods == null){
			UIUtil.SetActive(btn_PlayerList, false);
			return;
		}

		// The button appears when the item is either kind of player list item.
		if ( Utility.IsMarketPlayerListItem(goods.itemUID) || Utility.IsRosterPlayerListItem( goods.itemUID ) ){
			UIUtil.SetActive(btn_PlayerList, true);
			UIUtil.SetButton(btn_PlayerList, true, Utility.GetString( 936428 ) );
		} else {
			UIUtil.SetActive(btn_PlayerList, false);
		}
	}

	public void OnClick_PlayerList(){
		AppSound.PlayUISound( UIEffectSound.Ok );
		PackagePlayerListBoxUI.Open( goodsData.itemUID );
	}
}
