/*
 * Shows the purchase confirmation popup for one goods entry. Open activates the prefab through
 * MainUI, wires the price list slot clicks in Setup, and then Apply fills the item name,
 * description, icon, price slots and buy-method text. Slot clicks store the choice in selSlotIndex
 * on the same goods object, and OnClick_Buy checks the purchase limit before handing that object
 * to onClickBuy.
 */
using System;
using UnityEngine;
using Unit;

public class ShopProductUI : UIBase
{
	public delegate void dgOnClickEventElement(GoodsData shopData);
	
	public dgOnClickEventElement onClickBuy;


	//== Data Field ==
	GoodsData m_goodsData;


	//== Layout ==
	[SerializeField]
	UILabel lable_Title;
	[SerializeField]
	UILabel label_Button_Buy;
	[SerializeField]
	UILabel label_Button_Cancel;
	[SerializeField]
	GameObject group_Withdrawal;

	//== Layout ======================
	[SerializeField]
	UILabel label_ItemName;
	[SerializeField]
	UILabel label_Desc;
	[SerializeField]
	UILabel label_Quetion;
	[SerializeField]
	ItemUnitUI itemUI;
	[SerializeField]
	GoodsPriceListUI listUI;
	
	[SerializeField]
	GameObject		group_Event;
	[SerializeField]
	UILabel			label_Event;		
	[SerializeField]
	UISprite		sprite_Event;
	//========================================================
	string countryCode { get { return DraveLio.Session.GetInstance().GetCountryCode(); } }

	//==========================================================================
	public override void	Init()
	{
		base.Init();

		m_goodsData = null;
	}
    public override void Clear()
    {
        m_goodsData = null;
		// The price list is cleaned up before the base Clear runs.
		listUI.Cleanup ();

		base.Clear();
    }

	public override bool	Shuts()
	{
		// Shuts only hides the popup and always returns true.
		SetActive( false );
        
		return true;
	}


	//== Unity Function		========================================
	void Awake()
	{
		Apply_StaticText ();
	}
	//== Interface Function	========================================
		

	public void Setup()
	{
		// The slot callback is assigned before listUI.Setup runs.
		listUI.onClickSlot = OnClick_Slot;

		listUI.Setup ();
	}



	public void	Apply(GoodsData goods)
	{
		// The goods object is stored and its selected slot is reset to 0 on the caller's instance
		// before the item lookup. A missing item therefore still leaves it set for OnClick_Buy,
		// but skips the item, price and buy-method display.
		m_goodsData = goods;
		m_goodsData.selSlotIndex	= 0;

		ItemTBLData data = ItemTBL.GetData(goods.itemUID);
		if ( null == data )
		{
			Debug.LogErrorFormat( "Find Error Item UID : {0}", goods.itemUID );
			return;
		}

		Apply_Item ( goods, data );
		listUI.Adjust ( goods );
		Apply_BuyMehtod( goods.buyMethod, data );
		
	}



	void Apply_Item( GoodsData goods, ItemTBLData itemData )
	{
		string		itemName = Manage.Utility.GetItemName(itemData.uID);
		// Line breaks in the item name become spaces so the name stays on one line.
		UIUtil.SetLabel( label_ItemName, itemName.Replace ( System.Environment.NewLine , " "));
		UIUtil.SetLabel( label_Desc, Manage.Utility.GetStringFormat(936510, Manage.Utility.GetString(itemData.itemDesc)));
		
		if ( null != itemUI )
		{
			itemUI.SetToolTip ( null );
			itemUI.SetItemIconPrefab ( new UIResc(AppResc.uiItemIcon128) );
			itemUI.Apply ( new ItemUnit(goods.itemUID, 0L), false );
		}
	}


	void Apply_StaticText()
	{
		UIUtil.SetLabel(lable_Title, 941027);
		UIUtil.SetLabel(label_Button_Buy, 900081);
		UIUtil.SetLabel(label_Button_Cancel, 900082);
		
	}

	void	Apply_BuyMehtod( GoodsBuyMethod buyMethod, ItemTBLData itemData )
	{
		UIUtil.SetLabel( group_Withdrawal, "Label_Withdrawal", Manage.Utility.GetWithdrawalComment() );

		// Currency purchases hide the withdrawal group and ask the confirm question. Direct
		// purchases show the withdrawal group and clear the question. Other methods leave both as
		// they were.
		switch ( buyMethod )
		{
			case GoodsBuyMethod.Gold:
			case GoodsBuyMethod.Diamond:
			case GoodsBuyMethod.Mileage:
			case GoodsBuyMethod.ClubGold:
				{
					group_Withdrawal.SetActive ( false );
					UIUtil.SetLabel( label_Quetion, string.Format ( "{0} {1}", SetNotUseNewLineText(itemData), Manage.Utility.GetString(936330) ) );
				}
				break;
			case GoodsBuyMethod.Directly:
				{
					group_Withdrawal.SetActive ( true );
					UIUtil.SetLabel( label_Quetion, string.Empty );
				}
				break;
		}
	}
	string	SetNotUseNewLineText( ItemTBLData	itemData )
	{
		string	text = Manage.Utility.GetString ( itemData.itemName );
		
		// "\r\n" is checked before "\n", so "A\r\nB" becomes "A B" instead of keeping a stray
		// carriage return. When the first check matches, lone "\n" breaks are left as they are.
		if ( null != text && text.Contains ( "\r\n" ) )
		{
			return text.Replace( "\r\n", " " );
		}
		else if ( null != text && text.Contains ( "\n" ) )
		{
			return text.Replace( "\n", " " );
		}
		return text;
	}

//==========================================================================
	//== Event						================================================
	//=====================================


	public void		OnClick_Slot( int slotIdx )
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

		// Changes the selection on the shared goods object that onClickBuy later receives.
		if (m_goodsData.selSlotIndex != slotIdx)
		{
			m_goodsData.selSlotIndex = slotIdx;
		}
	}

	public void		OnClick_Buy()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);


		if (null == m_goodsData)
			return;

		switch (m_goodsData.eventType)
		{
			case GoodsEventType.TotalCount:
			case GoodsEventType.PersonalCount:
			{
				// Count-limited goods at or above their limit show the sold-out message and are
				// not passed to onClickBuy; other event types go through unchecked.
				if (m_goodsData.limitNowCount >= m_goodsData.limitCount)
				{
					MessageUI.Active(936350, 2, true, false, null, true);

					return;
				}
			}
			break;
		}

		if ( null != onClickBuy )
			onClickBuy ( m_goodsData );
	}

	public void		OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true);

		SetActive ( false );
	}

	public void		OnClick_Withdrawal()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		WithdrawalUI.Open ();
	}

	public static ShopProductUI	Open( GoodsData data )
	{
		// Setup and Apply run only when MainUI returns an instance, and the result, which may be
		// null, is returned to the caller.
		ShopProductUI ret	= MainUI.ActiveUI<ShopProductUI> ( UI.ShopProductUI, new UIResc("Shop/ShopProductBox"), true, false );
		if ( null != ret )
		{
			ret.Setup();
			ret.Apply( data );
		}

		return ret;
	}

	public static void Close()
	{
		MainUI.InactiveUI<ShopProductUI> ( UI.ShopProductUI );
	}
}
