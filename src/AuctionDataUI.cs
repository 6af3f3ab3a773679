/*
 * Fills one auction row with trade number, formatted price, remaining time and the visible action
 * button. Apply serves the seller's own trade records: it sets button captions, time colored by
 * state, the instant-sell button and the button for the state. ApplyRecruit and ApplyComplete only
 * set number and price plus a fixed result label. FindUIs can fill the serialized references by
 * child name instead; the caption labels are searched under the buttons, so those must be found
 * first.
 */
using UnityEngine;
using System;

public class AuctionDataUI : UIBase
{
	//---------------------------------------------------------------------------------
	#region Constant & Variables
	//---------------------------------------------------------------------------------
	[Serializable]
	public class AuctionData
	{ 
		public UILabel label_No;
		public UILabel label_Price;
		public UILabel label_ExpireTime;
	}
	[SerializeField]
	protected AuctionData auction;
	[SerializeField]
	protected UIButton button_Success;
	[SerializeField]
	protected UIButton button_Fail;
	[SerializeField]
	protected UIButton button_Reregist;
	[SerializeField]
	protected UIButton button_InatantSell;

	[SerializeField]
	protected UILabel label_Success;
	[SerializeField]
	protected UILabel label_Fail;
	[SerializeField]
	protected UILabel label_Reregist;

	[SerializeField]
	protected UILabel label_Result;
	#endregion Constant & Variables

		//---------------------------------------------------------------------------------
		#region Event
		//---------------------------------------------------------------------------------
	public void FindUIs()
	{
		// Each lookup uses the exact child object name, so renaming a child in the prefab breaks
		// the matching reference.
		auction.label_No			= GameObjectUtil.FindChildComponentByName<UILabel>( transform, "Label_No" );
		auction.label_Price			= GameObjectUtil.FindChildComponentByName<UILabel>( transform, "Label_Price" );
		auction.label_ExpireTime	= GameObjectUtil.FindChildComponentByName<UILabel>( transform, "Label_ExpireTime" );

		button_Success				= GameObjectUtil.FindChildComponentByName<UIButton>( transform, "Button_Success" );
		button_Fail					= GameObjectUtil.FindChildComponentByName<UIButton>( transform, "Button_Fail" );
		button_Reregist				= GameObjectUtil.FindChildComponentByName<UIButton>( transform, "Button_Reregist" );
		button_InatantSell			= GameObjectUtil.FindChildComponentByName<UIButton>( transform, "Button_InatantSell" );

		// Searches under each button's transform, so a button not found above makes these lines
		// throw.
		label_Success				= GameObjectUtil.FindChildComponentByName<UILabel>( button_Success.transform, "Label" );
		label_Fail					= GameObjectUtil.FindChildComponentByName<UILabel>( button_Fail.transform, "Label" );
		label_Reregist				= GameObjectUtil.FindChildComponentByName<UILabel>( button_Reregist.transform, "Label" );
	}

	public void Apply( Auction.TradeRecordInfo info )
	{
		SetButtonName();
		SetAuctionNo( info.defInfo.tradeNo );
		SetPrice( info.defInfo.price );
		// Only SaleOk switches the time label to its alternate color.
		SetExpireTime( info.remainTime, ( info.stat == Auction.AuctionRegistState.SaleOk ) ? true : false );
		SetEventSell( info.isEventSell );
		SetButtonState( info.stat );
	}

	public void ApplyRecruit( Auction.DefaultInfo info )
	{
		SetAuctionNo( info.tradeNo );
		SetPrice( info.price );
		// Fixed result caption from string id 933191, with no time or button changes.
		UIUtil.SetLabel( label_Result, 933191 );
	}

	public void ApplyComplete( Auction.DefaultInfo info )
	{
		SetAuctionNo( info.tradeNo );
		SetPrice( info.price );
		UIUtil.SetLabel( label_Result, 933205 );
	}

	public void SetEventSell( bool isEvent )
	{
		if( null != button_InatantSell )
		{
			// The instant-sell button is visible only for event sells.
			UIUtil.SetActive( button_InatantSell, isEvent );
		}
	}
	#endregion Event

	//---------------------------------------------------------------------------------
	#region Function
	//---------------------------------------------------------------------------------
	void SetAuctionNo( long number )
	{
		// E.g. number 1234 shows as "No.1234".
		UIUtil.SetLabel( auction.label_No, string.Format("No.{0}", number) );
	}

	void SetPrice( long price )
	{
		UIUtil.SetLabel( auction.label_Price,  Manage.Utility.GetMoneyText(price, false) );
	}

	void SetExpireTime( TimeSpan remainTime, bool isReregist )
	{
		// SaleOk rows get Color_13, all others Color_08.
		UIColor color				= ( isReregist ) ? CustomColor.Color_13 : CustomColor.Color_08;

		int strTableIndex			= 0;
		int argValue				= 0;
		// Picks the largest unit that is at least 1. E.g. 2 days 5 hours shows the days text with
		// 2, and 0 days 3 hours shows the hours text with 3. 45 minutes shows the minutes text
		// with 45.
		if( 1 <= remainTime.Days )
		{
			strTableIndex			= 900409;	//  N일 남음
			argValue				= remainTime.Days;
		}
		else if( 1 <= remainTime.Hours )
		{
			strTableIndex			= 900410;	//  N시간 남음
			argValue				= remainTime.Hours;
		}
		else if( 1 <= remainTime.Minutes )
		{
			strTableIndex			= 900411;	//  N분 남음
			argValue				= remainTime.Minutes;
		}
		else
		{
			// Under one minute, including negative spans, the hours text is shown with 0.
			strTableIndex			= 900410;	//  N시간 남음
			argValue				= 0;
		}

		UIUtil.SetLabel( auction.label_ExpireTime, Manage.Utility.GetStringFormat( strTableIndex, argValue), color );
	}

	void SetButtonState( Auction.AuctionRegistState state )
	{
		// All three are hidden first so only the button matching the state stays visible; any
		// other state leaves all three hidden.
		button_Reregist.gameObject.SetActive( false );
		button_Success.gameObject.SetActive( false );
		button_Fail.gameObject.SetActive( false );

		switch( state )
		{
			case Auction.AuctionRegistState.Sale:
				button_Reregist.gameObject.SetActive( true );
				break;

			case Auction.AuctionRegistState.SaleOk:
				button_Success.gameObject.SetActive( true );
				break;

			case Auction.AuctionRegistState.SaleFail:
				button_Fail.gameObject.SetActive( true );
				break;
		}
	}

	void SetButtonName()
	{
		// Button captions come from the string table by id.
		UIUtil.SetLabel( label_Success, 933034 );
		UIUtil.SetLabel( label_Fail, 933035 );
		UIUtil.SetLabel( label_Reregist, 933036 );
	}
	#endregion Function
}
