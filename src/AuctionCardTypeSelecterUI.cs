/*
 * Builds the player-kind filter list. Apply returns old items under the grid to the pool, adds a
 * leading entry with value 0, then adds one entry per kind ID in the table's min..max range that
 * has kind data. Each item's click is routed back here, where a sound plays before the kind is
 * forwarded to onClickPlayerType. Init must run first, since it creates the pool Apply uses.
 */
using UnityEngine;
using System;

public class AuctionCardTypeSelecterUI : UIBase
{
	//---------------------------------------------------------------------------------
	#region Constant & Variables
	//---------------------------------------------------------------------------------
	[SerializeField]
	private UIGrid uiGrid;
	[SerializeField]
	private GameObject goPrefab;
	private GameObjectPool pool;

	public Action<int> onClickPlayerType;
	private bool isFirstSort;
	#endregion Constant & Variables

	//---------------------------------------------------------------------------------
	#region Event
	//---------------------------------------------------------------------------------
	public override void Init()
	{
		base.Init();

		pool				= GameObjectPool.MakeComponent( gameObject, goPrefab, 10, 10 );
	}

	public override void Clear()
	{
		base.Clear();

	}

	public void Apply()
	{
		int min				= 0;
		int max				= 0;
		// Reads the "PlayerKind" range; with no table row both bounds stay 0.
		GetTBLValue( "PlayerKind", out min, out max );

		// Clears items from an earlier Apply so repeated calls don't duplicate the list.
		pool.Remove( uiGrid.gameObject );
		GameObject goTemp	= pool.AddChild( uiGrid.gameObject );
		if( null != goTemp )
		{
			SetListItem( goTemp, 0, Manage.Utility.GetString(933194) );
		}

		// The range is inclusive and skips IDs without kind data, e.g. min 1 and max 3 check kinds
		// 1, 2 and 3; with no table row only kind 0 is checked.
		for( int i=min; i<=max; ++i )
		{
			PlayerDefineKindData data	= PlayerDefineKindTBL.GetKindData( i );
			if( null == data )
			{
				continue;
			}

			GameObject go				= pool.AddChild( uiGrid.gameObject );
			if( null != go )
			{
				SetListItem( go, data.kindID, Manage.Utility.GetString( data.stringID ) );
			}

		}

		// Asks the grid to lay out the newly added children.
		uiGrid.repositionNow			= true;
	}


	#endregion Event

	//---------------------------------------------------------------------------------
	#region Function
	//---------------------------------------------------------------------------------
	/// <summary>
	/// min, max 参照
	/// </summary>
	void GetTBLValue( string tblName, out int min, out int max )
	{
		// Defaults so callers get 0..0 when the table has no row for the name.
		min						= 0;
		max						= 0;

		MarketSearchData data	= MarketSearchTBL.GetData( tblName );
		if( null != data )
		{
			min					= data.minRange;
			max					= data.maxRange;
		}
	}

	void SetListItem( GameObject go, int value, string name )
	{
		// Zero-padded to four digits, e.g. 7 becomes "0007", so for values up to 9999 alphabetical
		// order of names matches numeric order.
		go.name					= value.ToString( "0000" );

		AuctionCardTypeListItemUI	uiList	= go.GetComponent<AuctionCardTypeListItemUI>();
		if( null != uiList )
		{
			uiList.Apply( value, name );
			// Assignment replaces any handler a reused pooled item still held.
			uiList.onClickPlayerType = OnClickPlayerType;
		}
	}

	void OnClickPlayerType( int type )
	{
		// Plays the select sound even when no outer handler is set.
		AppSound.PlayUISound( UIEffectSound.MenuSelect );

		if( null != onClickPlayerType )
		{
			onClickPlayerType( type );
		}
	}

	#endregion Function
}
