/*
 * Fills a detail panel for one monthly pass goods entry. Init sets the fixed labels and
 * initializes the slots. Apply shows the bonus slot, fills the contents through Apply_Package,
 * lets Apply_Bonus hide the bonus again, and shows the price of the first slot entry. A package
 * item spreads its contents across the item slots, while any other item goes alone into the first
 * slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MonthlypassDescUI : UIBase {

	[SerializeField] private List<MonthlyPassItemInfoUI> itemInfoList;
	[SerializeField] private MonthlyPassItemInfoUI bonusItemInfo;
	[SerializeField] private GoodsPriceUI priceUI;

	[SerializeField] private UILabel label_PackageTitle;
	[SerializeField] private UILabel label_BonusTitle;
	[SerializeField] private UILabel label_PackageDesc;
	[SerializeField] private UILabel label_Discount;
	[SerializeField] private UILabel label_BuyBtn;
	[SerializeField] private UIGrid uiGrid;

	public override void Init(){
		base.Init();
		UIUtil.SetLabel( label_PackageTitle, 936422 );
		UIUtil.SetLabel( label_BonusTitle, 936423 );
		UIUtil.SetLabel( label_Discount, 936425 );
		UIUtil.SetLabel( label_BuyBtn, 936426 );

		foreach( MonthlyPassItemInfoUI itemInfo in itemInfoList ) {
			itemInfo.Init();
		}

		bonusItemInfo.Init();
	}

	public void Apply( GoodsData data ){
		if( data == null ){
			return;
		}

		// This reactivates the bonus slot, which an earlier Apply_Bonus may have hidden.
		// Apply_Bonus runs afterwards and can hide it again.
		bonusItemInfo.SetActive( true );

		Apply_Package( data );
		Apply_Bonus( data );

		priceUI.Apply( data, data.slotData[ 0 ] );
	}

	public void Apply_Package( GoodsData data ){
		ItemTBLData itemTbl = ItemTBL.GetData( data.itemUID );
		if( itemTbl.effectCategory == ITEM_EFFECT_CATEGORY.Package ){
			RulePackageData package = RulePackageTBL.GetData( itemTbl.itemEffectValue );
			// Package contents fill the item slots by index.
			int index = 0;
			// Reads one detail entry per UI slot; slots beyond the package's entries are hidden.
			foreach( MonthlyPassItemInfoUI itemInfo in itemInfoList ) {
				if( index >= package.lstDetailsItem.Count ){
					itemInfo.SetActive( false );
					continue;
				}
				itemInfo.SetActive( true );
				itemInfo.Init();
				itemInfo.Apply( package.lstDetailsItem[index].uID , package.lstDetailsItem[index].itemCount);
				++index;
			}
		} else {
			// A non-package item needs at least two slots in itemInfoList. Only the second slot is
			// hidden, so slots from the third on keep their previous active state.
			itemInfoList[ 1 ].SetActive( false );
			itemInfoList[ 0 ].SetActive( true );
			itemInfoList[ 0 ].Init();
			itemInfoList[ 0 ].Apply( data );
		}
		// This lays the grid out again after slots were shown or hidden.
		uiGrid.Reposition();
		UIUtil.SetLabel( label_PackageDesc, itemTbl.itemDesc );
	}

	public void Apply_Bonus( GoodsData data ){
		// The bonus shows only when the first slot's bonusItemUID is positive; a value of zero or
		// below hides it.
		if( 0 < data.slotData[ 0 ].bonusItemUID ) {
			bonusItemInfo.Apply( data.slotData[ 0 ].bonusItemUID, data.slotData[ 0 ].bonusCount );
		} else {
			bonusItemInfo.SetActive( false );
		}
	}
}
