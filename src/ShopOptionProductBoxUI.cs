/*
 * Runs a purchase popup for a shop package whose buyer picks a purchase count and filter options,
 * then sees the resulting price. Open activates the popup through MainUI and calls Apply, which
 * resets the selection stored on the GoodsData and fills three panels: pack info, option lists and
 * final cost. Option clicks go from OptionSettingUI through onSelectOption to
 * OnClick_SelectOption, which writes the choice back into GoodsData, rebuilds the option name and
 * recomputes the cost. The buy button checks purchase limits and then passes the same GoodsData to
 * onClickBuy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopOptionProductBoxUI : UIBase
{
	public delegate void dgOnClickEventElement( GoodsData shopData );

	//--------------------------------------------------------------------- Event
	public dgOnClickEventElement			onClickBuy;

	#region Inspector Variables
	// Static Text
	[SerializeField] private Unit.StringUIs	stringUIs;

	// OtherUI
	[SerializeField] private UILabel	label_OptionItemName;	// 옵션아이템 정보
	[SerializeField] private UILabel	label_Quetion;	// 구매여부 확인 메세지

	[SerializeField] private CardPackageInfoUI	uiCardPackInfo;	// 카드팩 정보
	[SerializeField] private OptionSettingUI	uiOptionSetInfo;	// 옵션관련
	[SerializeField] private FinalCostInfoUI	uiFinalCostInfo;	// 최종비용 정보
	#endregion

	private GoodsData		m_goodsData;

	// -------------------------------------------------------------------------------------
	public static ShopOptionProductBoxUI Open( GoodsData data )
	{
		// ActiveUI can return null, so callers of Open must handle a null result.
		ShopOptionProductBoxUI ui = MainUI.ActiveUI<ShopOptionProductBoxUI>( UI.ShopOptionProductBoxUI, new UIResc( "Shop/ShopOptionProductBoxUI" ), true, false );
		if ( null != ui )
		{
			ui.Apply( data );
		}
		return ui;
	}

	public static void Close()
	{
		MainUI.RemoveUI( UI.ShopOptionProductBoxUI );
	}

	// -------------------------------------------------------------------------------------
	[System.Serializable]
	public class CardPackageInfoUI
	{
		public Unit.ItemUnitUI	itemUI;
		public UILabel label_ItemName;
		public UILabel label_Desc;
        public GameObject go_BonusInfo;
        public UILabel label_BonusCondition;
        public UILabel label_BonusItemName;

		public void Apply( GoodsData goods, ItemTBLData itemData )
		{
			Apply_Item( goods, itemData );
            SetBonusInfo(goods);
		}

		/// <summary>
		/// The item icon gets count 0; only the item's identity is shown, not an amount.
		/// </summary>
		private void Apply_Item( GoodsData goods, ItemTBLData itemData )
		{
			UIUtil.SetLabel( label_ItemName, Manage.Utility.GetItemName( itemData.uID, 0, true ) );
			UIUtil.SetLabel( label_Desc, itemData.itemDesc );

			// 아이템
			if ( null != itemUI )
			{
				itemUI.SetToolTip( null, false );
				itemUI.SetItemIconPrefab( new UIResc( AppResc.uiItemIcon128 ), false );
				itemUI.Apply( new ItemUnit( goods.itemUID, 0 ), false );
			}
		}

        /// <summary>
        /// The first non-null slot with a positive bonusItemUID supplies both the condition text
        /// and the bonus item name. If no slot qualifies, the bonus object is hidden.
        /// </summary>
        private void SetBonusInfo(GoodsData goods)
        {
            bool isBonusInfo = false;
            string conditionText = string.Empty;
            string bonusItemName = string.Empty;
            for (int i = 0; i < goods.slotData.Count; i++)
            {
                GoodsSlotData slotData = goods.slotData[i];
                if (slotData == null)
                    continue;
                else
                {
                    if (0 < slotData.bonusItemUID)
                    {
                        conditionText = Manage.Utility.GetStringFormat(936432, slotData.saleCount);
                        bonusItemName = Manage.Utility.GetItemName(slotData.bonusItemUID, slotData.bonusCount, true);
                        isBonusInfo = true;
                        break;
                    }
                }
            }

            if (!isBonusInfo)
                UIUtil.SetActive(go_BonusInfo, false);
            else
            {
                UIUtil.SetActive(go_BonusInfo, true);
                UIUtil.SetLabel(label_BonusCondition, conditionText);
                UIUtil.SetLabel(label_BonusItemName, bonusItemName);
            }
        }
	}

	// -------------------------------------------------------------------------------------
	[System.Serializable]
	public class OptionSettingUI
	{
		public System.Action<int, int>		onSelectOption;

		public UIGrid		uiGrid_Top;
		public UIGrid		uiGrid_Bottom;
		public UIBase		prefab_ListItem;
		/// <summary>
		/// Created once in Init and reused afterwards; list items are pulled from it and returned
		/// to it rather than instantiated each time.
		/// </summary>
		private GameObjectPool		pool_ListItem;

		/// <summary>
		/// Filled in Apply in slot order, so an index into it is also an index into goods.slotData.
		/// </summary>
		private List<int>	lstSaleCount;	// 판매개수
		/// <summary>
		/// Remembers the last purchase-count choice. Clicks on other filters reuse it when they
		/// refresh the rows.
		/// </summary>
		private int			selectCountIndex;

		/// <summary>
		/// Must run before Apply, because Apply and ApplyItem use both the pool and the list.
		/// </summary>
		public void Init( GameObject go )
		{
			if ( null == pool_ListItem )
			{
				pool_ListItem = GameObjectPool.MakeComponent( go, UIManager.LoadOBJ( new UIResc( prefab_ListItem ) ), 4 );
			}

			lstSaleCount = new List<int>();
		}

		// 최초 1회 갱신
		public void Apply( GoodsData goods )
		{
			// Returns the rows from both grids to the pool before new rows are added.
			ClearListItem();

			// 구매개수
			for ( int i = 0; i < goods.slotData.Count; ++i )
			{
				lstSaleCount.Add( goods.slotData[i].saleCount );
			}

			RulePlayerOptionData optionData = null;
			// Without option data or its option list, only the sale counts are recorded and no
			// rows are built.
			if ( false == Manage.Utility.GetShopPackageOptionData( goods.itemUID, out optionData ) )
			{
				return;
			}

			RulePlayerOptionListData dataInfo = null;
			if ( false == Manage.Utility.GetShopPackageOptionList( optionData.optionType, out dataInfo ) )
			{
				return;
			}

			// 판매비율
			byte[] saleInfo = Manage.Utility.GetShopPackageOptionSalePer( goods.itemUID );

			// A row is made only for an entry whose filterType differs from the previous one. For
			// example, the filterType sequence 1,1,2 yields rows for 1 and 2. Because idx starts
			// at 0, leading entries with filterType 0 are skipped as well.
			int idx = 0;
			foreach ( var list in dataInfo.filterInfoList )
			{
				if ( idx == list.filterType ) continue;
					idx = list.filterType;

				UIGrid targetGrid = null;
				switch ( (ShopOptionFilterType)list.filterType )
				{
					case ShopOptionFilterType.League:
					case ShopOptionFilterType.Division:
					case ShopOptionFilterType.Overall:
						targetGrid = uiGrid_Top;
						break;
					case ShopOptionFilterType.Position:
						// Position normally goes in the bottom grid, but moves to the top grid
						// when Config.isCPBL is set.
						if ( Config.isCPBL )
						{
							targetGrid = uiGrid_Top;
						}
						else
						{
							targetGrid = uiGrid_Bottom;
						}
						break;
				}

				ApplyItem( targetGrid, optionData.optionType, goods.buyMethod, list.filterType, saleInfo, null );
			}

			// 구매개수
			ApplyItem( uiGrid_Bottom, optionData.optionType, goods.buyMethod, 0, saleInfo, goods.slotData );

			uiGrid_Top.Reposition();
			uiGrid_Bottom.Reposition();
		}

		private void ApplyItem( UIGrid grid, byte optionType, GoodsBuyMethod buyMethod, int filterType, byte[] saleInfo, List<GoodsSlotData> slotData )
		{
			GameObject go = pool_ListItem.AddChild( grid.gameObject );
			if ( null != go )
			{
				SelectOptionProductItemUI ui = go.GetComponent<SelectOptionProductItemUI>();
				if ( null != ui )
				{
					// Every row starts with the first slot's sale count, which assumes goods has
					// at least one slot.
					ui.Apply( optionType, filterType, buyMethod, saleInfo, slotData, lstSaleCount[0] );
					ui.onSelectOption = OnClickOption;
				}
			}
		}

		/// <summary>
		/// Reposition is called only for a grid whose Remove reports true.
		/// </summary>
		private void ClearListItem()
		{
			// [uiGrid_Top] Reset
			if ( true == pool_ListItem.Remove( uiGrid_Top.gameObject ) )
			{
				uiGrid_Top.Reposition();
			}

			// [uiGrid_Bottom] Reset
			if ( true == pool_ListItem.Remove( uiGrid_Bottom.gameObject ) )
			{
				uiGrid_Bottom.Reposition();
			}
		}

		// OFF상태 갱신 : filterType, filterIndex
		private void OnClickOption( int filter, int index )
		{
			// Filter 0 is the purchase-count row. Its index updates selectCountIndex before any
			// row refreshes, so every row is refreshed with the newly chosen count.
			for ( int i = 0; i < uiGrid_Top.transform.childCount; ++i )
			{
				SelectOptionProductItemUI ui = uiGrid_Top.GetChild( i ).GetComponent<SelectOptionProductItemUI>();
				if ( null != ui )
				{
					if ( 0 == filter )
						selectCountIndex = index;
					ui.Refresh( filter, lstSaleCount[selectCountIndex] );
				}
			}

			for ( int i = 0; i < uiGrid_Bottom.transform.childCount; ++i )
			{
				SelectOptionProductItemUI ui = uiGrid_Bottom.GetChild( i ).GetComponent<SelectOptionProductItemUI>();
				if ( null != ui )
				{
					if ( 0 == filter )
						selectCountIndex = index;
					ui.Refresh( filter, lstSaleCount[selectCountIndex] );
				}
			}

			//업데이트 작업
			if ( null != onSelectOption )
			{
				// This forwards the choice to the popup; Init wires it to OnClick_SelectOption.
				onSelectOption( filter, index );
			}
		}
	}

	[System.Serializable]
	public class FinalCostInfoUI
	{
		public UILabel		label_FinalCost;
		public UILabel		label_RealCost;
		public UISprite		sprite_CostIcon;

		private GoodsData	goodsData;
		private byte		optionType;
		private int			selectCount;

		/// <summary>
		/// Keeps the GoodsData so later recalculations use the slot and option choices stored in
		/// it.
		/// </summary>
		public void Apply( GoodsData data )
		{
			if ( null == data )
				{ return; }

			goodsData = data;
			// A package with no option data gets option type 0.
			optionType = GetPackageOptionType( data.itemUID );

			long totalCost = 0;
			long totalRealCost = 0;
			CulcSelectedGoodsSlotCost( ref totalCost, ref totalRealCost );
			CulcSelectedOptionCost( ref totalCost, ref totalRealCost );
			SetFinalCost( totalCost, totalRealCost );
		}

		private byte GetPackageOptionType( int itemUID )
		{
			RulePlayerOptionData optionData = null;
			if ( Manage.Utility.GetShopPackageOptionData( itemUID, out optionData ) )
			{
				return optionData.optionType;
			}

			return 0;
		}

		private void CulcSelectedGoodsSlotCost( ref long saleCost, ref long realCost )
		{
			// selSlotIndex picks the chosen purchase count and must index an existing slot.
			GoodsSlotData slotData = goodsData.slotData[ goodsData.selSlotIndex ];

			selectCount = slotData.saleCount;
			// The list price is taken as a whole, but the real price is multiplied by the count.
			// For example, salePrice 1000, realPrice 200 and count 5 give saleCost 1000 and
			// realCost 1000.
			saleCost = slotData.salePrice;			// 원금
			realCost = slotData.realPrice * selectCount;	// 실제판매가
		}

		private void CulcSelectedOptionCost( ref long saleCost, ref long realCost )
		{
			long optionTotalCost = 0;		// 원금
			long optionTotalRealCost = 0;	// 실제판매가
			for ( int i = 0; i < goodsData.selOption.Length; ++i )
			{
				// selOption is indexed from 0 while filter types start at 1, so selOption[i]
				// belongs to filter type i+1. OnClick_SelectOption writes it with the same offset.
				int filterType = i + 1;
				optionTotalCost += Manage.Utility.GetShopPackageOptionCost( optionType, filterType, goodsData.selOption[i] );
				optionTotalRealCost += Manage.Utility.GetShopPackageOptionRealCost( optionType, filterType, goodsData.selOption[i] );
			}

			// When the slot has no real price but the options have both prices, the real total
			// starts from the list price, so the option discount applies on top of it. For
			// example, salePrice 1000, realPrice 0, count 5, option cost 100 and option real cost
			// 80 give realCost 1000+400=1400 and saleCost 1000+500=1500.
			if ( 0 == realCost && 0 < optionTotalRealCost && 0 < optionTotalCost )
			{
				realCost = saleCost;
			}

			// Option costs are charged per unit, so each is multiplied by the selected count.
			saleCost = saleCost + (selectCount * optionTotalCost);
			realCost = realCost + (selectCount * optionTotalRealCost);
		}

		private void SetFinalCost( long optionCost, long optionRealCost )
		{
			UIUtil.SetLabel( label_FinalCost, Manage.Utility.GetMoneyText( optionCost, false ) );

			// 실제 판매 가격
			if ( 0 < optionRealCost && optionCost != optionRealCost )
			{
				UIUtil.SetActive( label_RealCost, true );
				UIUtil.SetLabel( label_RealCost, Manage.Utility.GetMoneyText( optionRealCost, false ) );
			}
			else
			{
				UIUtil.SetActive( label_RealCost, false );
			}

			// 아이콘
			string spName = string.Empty;
			switch ( goodsData.buyMethod )
			{
				case GoodsBuyMethod.Gold :		spName = "CASH_GOLD_001";	break;
				case GoodsBuyMethod.Diamond :	spName = "CASH_GOLD_002";	break;
				case GoodsBuyMethod.Mileage :	spName = "CASH_GOLD_003";	break;
				case GoodsBuyMethod.Directly :	spName = "CASH_GOLD_004";	break;
				// ClubGold uses a different icon depending on Config.isSYVIZO. Any other buy method
				// leaves the sprite name empty.
				case GoodsBuyMethod.ClubGold :	spName = ( Config.isSYVIZO ) ? "CASH_GOLD_006" : "CASH_GOLD_007";	break;
			}
			UIUtil.SetSprite( sprite_CostIcon, spName, true );
		}
	}

	// -------------------------------------------------------------------------------------
	// Awake
	private void Awake()
	{
		Apply_StaticText();
	}

	// -------------------------------------------------------------------------------------
	public override void Init()
	{
		base.Init();
		// This pool and list setup must precede any Apply, which Open triggers right after
		// activation.
		uiOptionSetInfo.Init( gameObject );
		uiOptionSetInfo.onSelectOption = OnClick_SelectOption;

		m_goodsData = null;
	}

	public override void Clear()
	{
		m_goodsData = null;
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClick_Close();
		return true;
	}

	// 최초 1회 갱신
	public void Apply( GoodsData goods )
	{
		m_goodsData = goods;
		// Opening always resets the selection to the first slot. The option defaults are 0 for the
		// first three filters and 1 for the last, which SetOptionItemName reads as overall.
		// selOption needs at least four entries.
		m_goodsData.selSlotIndex = 0;

		m_goodsData.selOption[0] = 0;
		m_goodsData.selOption[1] = 0;
		m_goodsData.selOption[2] = 0;
		m_goodsData.selOption[3] = 1;

		// 아이템 데이터
		ItemTBLData itemData = ItemTBL.GetData( goods.itemUID );
		// When the item table has no entry, none of the panels are filled.
		if ( null == itemData )
		{
			Debug.LogErrorFormat( "Find Error Item UID : {0}", goods.itemUID );
			return;
		}

		uiCardPackInfo.Apply( goods, itemData );
		// The option panel runs before the cost panel, but both read the selection reset above, so
		// the order between them does not change the price.
		uiOptionSetInfo.Apply( goods );
		uiFinalCostInfo.Apply( goods );
		Apply_BuyMehtod( goods.buyMethod, itemData );

		SetOptionItemName();
	}

	// -------------------------------------------------------------------------------------
	private void Apply_StaticText()
	{
		Unit.StringUIs.SetLabel( stringUIs, 0, 936433 );	// 판매 개수
		Unit.StringUIs.SetLabel( stringUIs, 1, 936434 );	// 특정 리그
		Unit.StringUIs.SetLabel( stringUIs, 2, 900081 );	// OVERALL 20 ~ 79
		Unit.StringUIs.SetLabel( stringUIs, 3, 900082 );	// OVERALL 80 ~ 89
		Unit.StringUIs.SetLabel( stringUIs, 4, 936448 );	// 선택한 옵션
	}

	/// <summary>
	/// Only Gold, Diamond and Mileage set the question label; other buy methods leave it unchanged.
	/// </summary>
	private void Apply_BuyMehtod( GoodsBuyMethod buyMethod, ItemTBLData itemData )
	{
		switch ( buyMethod )
		{
			case GoodsBuyMethod.Gold :
			case GoodsBuyMethod.Diamond :
			case GoodsBuyMethod.Mileage :
				UIUtil.SetLabel( label_Quetion, string.Format( "{0} {1}", SetNotUseNewLineText(itemData), Manage.Utility.GetString( 936330) ) );
				break;
		}
	}

    private string SetNotUseNewLineText(ItemTBLData itemData)
    {
        string itemName = Manage.Utility.GetString(itemData.itemName);
        // The CRLF pair is handled first. Replacing a bare LF first would leave a stray carriage
        // return, for example "A\r B".
        if (itemName != null && itemName.Contains("\r\n"))
        {
            return itemName.Replace("\r\n", " ");
        }
        else if (itemName != null && itemName.Contains("\n"))
        {
            return itemName.Replace("\n", " ");
        }

        return itemName;
    }

	private void SetOptionItemName()
	{
		RulePlayerOptionData optionData = null;
		if ( false == Manage.Utility.GetShopPackageOptionData( m_goodsData.itemUID, out optionData ) )
		{
			return;
		}

		// selOption indexes 0 to 3 map in order to League, Division, Position and Overall.
		string leagueOption = GetOptionItemFilterName( optionData.optionType, ShopOptionFilterType.League, m_goodsData.selOption[0] );
		string divisionOption = GetOptionItemFilterName( optionData.optionType, ShopOptionFilterType.Division, m_goodsData.selOption[1] );
		string posOption = GetOptionItemFilterName( optionData.optionType, ShopOptionFilterType.Position, m_goodsData.selOption[2] );
		string overallOption = GetOptionItemFilterName( optionData.optionType, ShopOptionFilterType.Overall, m_goodsData.selOption[3] );

		UIUtil.SetLabel( label_OptionItemName, Manage.Utility.GetStringFormat( 936449, leagueOption, divisionOption, posOption, overallOption ) );
	}

	private string GetOptionItemFilterName( byte optionType, ShopOptionFilterType filterType, byte index )
	{
		int strNum = 0;
		string opName = string.Empty;
		string resultName = string.Empty;

		switch ( filterType )
		{
			case ShopOptionFilterType.League :
				strNum = 936450;
				break;
			case ShopOptionFilterType.Division:
				strNum = 936451;
				break;
			case ShopOptionFilterType.Position:
				strNum = 936452;
				break;
		}

		// Index 0 means no specific choice and uses the string shown for every value. Any other
		// index is looked up as option text for that filter.
		if ( 0 == index )
		{
			resultName = Manage.Utility.GetString( 936446 );    // 전체
		}
		else
		{
			resultName = Manage.Utility.GetShopPackageOptionText( optionType, (int)filterType, index );
		}

		// Overall uses its text as it is. The other filters wrap the text in their own format
		// string, so strNum stays unused when it is 0 for Overall.
		if ( filterType == ShopOptionFilterType.Overall )
		{
			opName = resultName;
		}
		else
		{
			opName = Manage.Utility.GetStringFormat( strNum, resultName );
		}

		return opName;
	}

	// -------------------------------------------------------------------------------------
	// <상단> 제목 옆에 X 아이콘
	public void OnClick_Close()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );

		SetActive( false );
		MainUI.RemoveUI( UI.ShopOptionProductBoxUI );
	}

	// 옵션 선택
	public void OnClick_SelectOption( int filter, int Idx )
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );

		// 구성품, 개수 : filter가 0
		if ( 0 == filter )
		{
			// Filter 0 picks the purchase slot. Other filters store their option index at
			// filter-1, cast to byte.
			if ( m_goodsData.selSlotIndex != Idx )
			{
				m_goodsData.selSlotIndex = Idx;
			}
		}
		else
		{
			if ( null != m_goodsData.selOption )
			{
				m_goodsData.selOption[filter - 1] = (byte)Idx;
			}
		}

		// The name and price are rebuilt after every selection so both match the stored choice.
		SetOptionItemName();
		uiFinalCostInfo.Apply( m_goodsData );
	}

	// 구매
	public void OnClick_Buy()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if ( null == m_goodsData ) 
		{
			return;
		}

		// 구매한도 개수체크
		switch ( m_goodsData.eventType )
		{
			case GoodsEventType.TotalCount:			// 전체유저 한정판매
			case GoodsEventType.PersonalCount:		// 계정당 한정판매
				// For limited sales, the purchase is blocked with a message once the current count
				// reaches the limit. For example, limitNowCount 3 with limitCount 3 blocks the
				// purchase.
				if ( m_goodsData.limitNowCount >= m_goodsData.limitCount )
				{
					MessageUI.Active( 936350, 2f, true, false );
					return;
				}
				break;
		}

		if ( null != onClickBuy )
		{
			onClickBuy( m_goodsData );
		}
	}
}
