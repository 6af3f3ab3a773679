/*
 * One option row of a selectable shop product. Apply stores the option type, filter, buy method,
 * sale rates and slot list, resets the selection to 0, then sets the title and tooltip, fills
 * either the three toggles or the combo list, shows the sale banner and computes costs. The toggle
 * and combo handlers update selectedIndex and report (filter, index) through onSelectOption.
 * Refresh recomputes the cost for a new sale count. Filter 0 reads prices straight from slotData;
 * other filters price through the shop option lookups.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class SelectOptionProductItemUI : UIBase {
	[SerializeField] private UILabel label_OptionTitle;
	[SerializeField] private ToolTip uiTooltip;

	[SerializeField] private GameObject go_CommonGroup;
	[SerializeField] private GameObject go_OverallGroup;

	[SerializeField] private UIToggleEx[] tog_CommonOption;
	[SerializeField] private UILabel[] label_CommonOption;

	[SerializeField] private Unit.MenuListUI combo_OverallOption;
	[SerializeField] private UILabel label_SelectOverall;
	[SerializeField] private UISprite sprite_CostIcon;
	[SerializeField] private UILabel label_BeforeCost;
	[SerializeField] private UILabel label_AfterCost;

	[SerializeField] private GameObject go_EventGroup;
	[SerializeField] private UILabel label_EventDesc;

	public System.Action<int, int> onSelectOption;

	private byte optionType;
	public int OPTION_TYPE { get { return optionType; } }
	private int optionFilter;
	public int OPTION_FILTER { get { return optionFilter; } }
	private GoodsBuyMethod buyMethod;
	private byte selectedIndex = 0;
	/// <summary>
	/// Sale rates indexed by filter minus one, read by SetEventGroup for filters other than 0.
	/// Apply replaces this array with the caller's array.
	/// </summary>
	private byte[] optionSaleInfo = { 0, 0, 0, 1 };
	private List<GoodsSlotData> slotData = new List<GoodsSlotData>();

	public void Apply( byte optionType, int optionFilter, GoodsBuyMethod buyMethod, byte[] saleInfo, List<GoodsSlotData> slotData, int saleCount ) {
		this.optionType = optionType;
		this.optionFilter = optionFilter;
		this.buyMethod = buyMethod;
		this.optionSaleInfo = saleInfo;
		this.slotData = slotData;

		selectedIndex = 0;
		SetBaseInfo();
		SetOptionInfo();
		SetEventGroup();
		SetCostInfo( saleCount );
	}

	public void Refresh( int optionFilter, int saleCount ) {
		// Filter value 4 is the one whose selection lives in the combo list, so only it needs the
		// combo marks refreshed.
		if( optionFilter == 4 ) {
			RefreshOverallOption();
		}
		SetCostInfo( saleCount );
	}

	private void SetBaseInfo() {
		int titleStringID = 0;
		int tooltipStringID = 0;

		switch( ( ShopOptionFilterType )optionFilter ) {
			case ShopOptionFilterType.Count:
				titleStringID = 936440;
				tooltipStringID = 936445;
				break;
			case ShopOptionFilterType.League:
				titleStringID = 936436;
				tooltipStringID = 936441;
				break;
			case ShopOptionFilterType.Division:
				titleStringID = 936437;
				tooltipStringID = 936442;
				break;
			case ShopOptionFilterType.Position:
				titleStringID = 936438;
				tooltipStringID = 936443;
				break;
			case ShopOptionFilterType.Overall:
				titleStringID = 936439;
				tooltipStringID = 936444;
				break;
		}

		UIUtil.SetLabel( label_OptionTitle, titleStringID );

		if( uiTooltip != null ) {
			// The tooltip shows only for filter value 2; every other filter hides it.
			if( optionFilter == 2 ) {
				UIUtil.SetActive( uiTooltip, true );
				uiTooltip.SetString( Utility.GetString( tooltipStringID ) );
			} else {
				UIUtil.SetActive( uiTooltip, false );
			}
		}
	}

	private void SetOptionInfo() {
		List<RulePlayerOptionListData.OptionFilterInfo> lst;
		// lst can come back null. The toggle and combo branches then leave their groups unfilled,
		// while the Count branch does not use lst.
		Utility.GetShopPackageOptionListByFilter( optionType, optionFilter, out lst );

		switch( ( ShopOptionFilterType )optionFilter ) {
			case ShopOptionFilterType.League:
			case ShopOptionFilterType.Division:
			case ShopOptionFilterType.Position:
				if( lst != null ) {
					SetCommonOptionGroupInfo( lst );
				}
				break;
			case ShopOptionFilterType.Overall:
				if( lst != null ) {
					SetOverallGroupInfo( lst );
				}
				break;
			case ShopOptionFilterType.Count:
				SetCountGroupInfo();
				break;
		}
	}

	private void SetCommonOptionGroupInfo( List<RulePlayerOptionListData.OptionFilterInfo> lst ) {
		UIUtil.SetActive( go_CommonGroup, true );
		UIUtil.SetActive( go_OverallGroup, false );

		// Toggle 0 always gets a fixed string, and toggles 1 and 2 take lst[0] and lst[1], so lst
		// needs at least two entries. The group value optionFilter + 20 gives each filter's
		// toggles their own exclusive group.
		for( int num = 0; num < 3; num++ ) {
			tog_CommonOption[ num ].group = optionFilter + 20;
			UIUtil.SetLabel( label_CommonOption[ num ], ( num == 0 ) ? 936446 : lst[ num - 1 ].optionStringID );
		}
		// Visually selects the first toggle to match the selectedIndex of 0 that Apply set.
		tog_CommonOption[ 0 ].value = true;
	}

	private void SetOverallGroupInfo( List<RulePlayerOptionListData.OptionFilterInfo> lst ) {
		UIUtil.SetActive( go_CommonGroup, false );
		UIUtil.SetActive( go_OverallGroup, true );

		if( combo_OverallOption == null ) {
			return;
		}

		// The combo gets one entry per list item. Each entry is labelled with that item's two
		// option values and wired to OnSelectOverall.
		combo_OverallOption.count = lst.Count;
		combo_OverallOption.Apply();

		string text = string.Empty;		
		for( int num = 0; num < combo_OverallOption.count; num++ ) {
			ShopOverallSelectItemUI item = combo_OverallOption.Get< ShopOverallSelectItemUI >( num );
			if( null != item ) {
				text = Utility.GetStringFormat( 936447, lst[ num ].optionValue1, lst[ num ].optionValue2 );
				item.Apply( num, text );
				item.onSelectOption = OnSelectOverall;				
			}
		}
		RefreshOverallOption();
	}

	private void SetCountGroupInfo() {
		UIUtil.SetActive( go_CommonGroup, true );
		UIUtil.SetActive( go_OverallGroup, false );

		if( slotData == null ) {
			return;
		}

		for( int num = 0; num < 3; num++ ) {
			// Toggles beyond the slot count are hidden: two slots show toggles 0 and 1 and hide
			// toggle 2. Each label shows the slot's sale count as "x N".
			if( slotData.Count <= num ) {
				UIUtil.SetActive( tog_CommonOption[ num ], false );
			} else {
				UIUtil.SetActive( tog_CommonOption[ num ], true );
				tog_CommonOption[ num ].group = optionFilter + 20;
				UIUtil.SetLabel( label_CommonOption[ num ], string.Format( "x {0}", slotData[ num ].saleCount ) );
			}
		}

		tog_CommonOption[ 0 ].value = true;
	}

	private void SetEventGroup() {
		byte saleRate = 0;
		// Apply has just reset selectedIndex to 0, so filter 0 needs a non-empty slotData.
		if( optionFilter == 0 ) {
			float salePrce = slotData[ selectedIndex ].salePrice;
			float realPrice = slotData[ selectedIndex ].realPrice;
			// The byte cast drops the fraction: a sale price of 75.5 on a real price of 100 gives
			// 24.5, shown as 24.
			if( 0 < realPrice ) {
				// For example a sale price of 80 and a real price of 100 give a rate of 20; with a
				// real price of 0 the rate stays 0 and the group is hidden.
				saleRate = ( byte )( ( ( realPrice - salePrce ) / realPrice ) * 100 );
			}
			UIUtil.SetActive( go_EventGroup, ( 0 < saleRate ) ? true : false );
		} else {
			// Filter 1 reads element 0 of optionSaleInfo, filter 2 reads element 1, and so on.
			saleRate = optionSaleInfo[ optionFilter - 1 ];
			UIUtil.SetActive( go_EventGroup, ( 0 < saleRate ) ? true : false );
		}
		if( 0 < saleRate ) {
			UIUtil.SetLabel( label_EventDesc, Utility.GetStringFormat( 936326, saleRate ) );
		}
	}

	private void SetCostInfo( int saleCount ) {
		long realtimeCost = 0;
		long originCost = 0;

		if( optionFilter == 0 ) {
			realtimeCost = slotData[ selectedIndex ].salePrice;
			originCost = slotData[ selectedIndex ].realPrice;
		} else {
			// A combo position maps to option index position + 1, matching the index + 1 that
			// OnSelectOverall reports. So combo entry 0 prices option 1.
			int index = ( optionFilter == 4 ) ? selectedIndex + 1 : selectedIndex;
			// The option cost is per unit, so 300 with saleCount 2 shows 600. Option index 0 has
			// no original cost, so its before-cost label is hidden.
			realtimeCost = Utility.GetShopPackageOptionCost( optionType, optionFilter, index ) * saleCount;
			originCost = ( index == 0 ) ? 0 : Utility.GetRealCostByIsSale( optionType, optionFilter, index );
		}

		UIUtil.SetLabel( label_AfterCost, Utility.GetMoneyText( realtimeCost ) );

		if( 0 == originCost ) {
			UIUtil.SetActive( label_BeforeCost, false );
		} else {
			UIUtil.SetActive( label_BeforeCost, true );
			// The original cost is scaled by saleCount here; an original 400 with saleCount 2
			// shows 800.
			UIUtil.SetLabel( label_BeforeCost, Utility.GetMoneyText( originCost * saleCount ) );
		}

		string costIconName = string.Empty;
		// A buy method not listed here leaves the icon name empty.
		switch( buyMethod ) {
			case GoodsBuyMethod.Gold:
				costIconName = "CASH_GOLD_001";
				break;
			case GoodsBuyMethod.Diamond:
				costIconName = "CASH_GOLD_002";
				break;
			case GoodsBuyMethod.Mileage:
				costIconName = "CASH_GOLD_003";
				break;
			case GoodsBuyMethod.Directly:
				costIconName = "CASH_GOLD_004";
				break;
			case GoodsBuyMethod.ClubGold:
				costIconName = ( Config.isSYVIZO ) ? "CASH_GOLD_006" : "CASH_GOLD_007";
				break;
		}
		UIUtil.SetSprite( sprite_CostIcon, costIconName );
	}

	private void RefreshOverallOption() {
		if( combo_OverallOption != null ) {
			for( int num = 0; num < combo_OverallOption.count; num++ ) {
				ShopOverallSelectItemUI item = combo_OverallOption.Get< ShopOverallSelectItemUI >( num );
				if( item != null ) {
					bool isSelected = false;
					// The combo entry's INDEX is compared with selectedIndex as a combo position,
					// without the +1 offset. Only the matching entry copies its text into the
					// selection label.
					if( item.INDEX == selectedIndex ) {
						isSelected = true;
						SetOverallOption( item.TEXT );
					}
					item.OnSelectOption( isSelected );
				}
			}
		}
	}

	private void SetOverallOption( string text ) {
		UIUtil.SetLabel( label_SelectOverall, text );
	}

	/// <summary>
	/// The toggle handlers return early on reselecting the current index, so the callback fires
	/// only on a change. The toggle position is reported unchanged.
	/// </summary>
	public void OnSelectTog1() {
		if( selectedIndex == 0 ) {
			return;
		}
		selectedIndex = 0;
		if( onSelectOption != null ) {
			onSelectOption( optionFilter, 0 );
		}
	}

	public void OnSelectTog2() {
		if( selectedIndex == 1 ) {
			return;
		}
		selectedIndex = 1;
		if( onSelectOption != null ) {
			onSelectOption( optionFilter, 1 );
		}
	}

	public void OnSelectTog3() {
		if( selectedIndex == 2 ) {
			return;
		}
		selectedIndex = 2;
		if( onSelectOption != null ) {
			onSelectOption( optionFilter, 2 );
		}
	}

	/// <summary>
	/// The combo position is stored as selectedIndex, but index + 1 is reported. The menu closes
	/// only when the selection actually changed.
	/// </summary>
	public void OnSelectOverall( int index ) {
		if( index == selectedIndex ) {
			return;
		}

		selectedIndex = (byte) index;
		if( onSelectOption != null ) {
			onSelectOption( optionFilter, index + 1 );
		}

		if( combo_OverallOption != null ) {
			combo_OverallOption.OnCloseMenu();
		}
	}

	public void OnPlaySound() {
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
	}
}
