/*
 * Builds a scrolling grid of pooled player cards from a player list and passes each card's click
 * and press on to the owner's callbacks. Init calls Initialize, which creates the card pool from
 * cardPrefab and an empty player list. Each Apply empties the pool and refills the grid, so
 * dicCardList holds the current cards keyed by uniqueID and lstPlayers holds their players in the
 * order they were added. SetSelectActive later repaints selection on every current card without
 * rebuilding them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuctionLineupListUI : UIBase
{
	[SerializeField]
	UIScrollView		uiScrollView		=	null;
	[SerializeField]
	UIGrid				uiGrid				=	null;
	[SerializeField]
	AuctionLineupCardItemUI	cardPrefab		=	null;
	/// <summary>
	/// Pool of card objects that is reused across Apply calls; it is created in Initialize, and
	/// ClearPool and Apply depend on it.
	/// </summary>
	GameObjectPool		goPool				=	null;

	public dgOnUIEventArg1			onClickCard			=	null;
	public dgOnUIEventArg1			onPressCard			=	null;

	public Dictionary<int, AuctionLineupCardItemUI>	dicCardList	{ get; private set; }
	public List<PlayerBase>		lstPlayers	{ get; private set; }

	public override void Init()
	{
		base.Init();
		Initialize();
	}
	public override void Clear()
	{
		base.Clear();
	}
	/// <summary>
	/// Returns false and leaves the pool and list unset when no prefab is assigned, so Apply must
	/// not run after a failed Initialize.
	/// </summary>
	public bool Initialize()
	{
		if ( null == cardPrefab )
		{
			Debug.LogError( string.Format("[TeamManage] LineupGroupUI : CardUI ( null )" ));
			return false;
		}

		lstPlayers					=	new List< PlayerBase >();
		goPool						=	GameObjectPool.MakeComponent( gameObject, UIManager.LoadOBJ( new UIResc( cardPrefab ) ), 15, 2 );
		return true;
	}
	public void FindUIs()
	{
		uiScrollView		=	GameObjectUtil.FindChildComponentByName< UIScrollView >( transform, "ScrollView" );
		uiGrid			=	GameObjectUtil.FindChildComponentByName< UIGrid >( transform, "Grid" );
	}
	/// <summary>
	/// Returns pooled cards under the grid and flags a reposition only if the pool removed
	/// something, then empties both lookups so they match the empty grid.
	/// </summary>
	public void ClearPool()
	{
		if ( goPool.Remove( uiGrid.gameObject ) )
			uiGrid.repositionNow	=	true;

		dicCardList.Clear();
		lstPlayers.Clear();
	}

	public void Apply( LineupBoxSetInfo setInfo, List< PlayerBase > pList )
	{
		// The dictionary is created on the first Apply, so the ClearPool call below always finds
		// it.
		if ( null == dicCardList ) dicCardList	=	new Dictionary< int, AuctionLineupCardItemUI >();

		// Clearing runs before the null check, so a null list leaves an empty grid rather than
		// stale cards.
		ClearPool();
		if ( null == pList )
		{
			Debug.LogError(" [AuctionLineupView] PlayerBase List is exist !! ( null )" );
			return;
		}

		foreach ( PlayerBase pitcher in pList )
		{
			GameObject	go		=	goPool.AddChild( uiGrid.gameObject );
			if ( null != go )
			{
				AuctionLineupCardItemUI	lineupCardItem	=	go.GetComponent< AuctionLineupCardItemUI >();
				// Objects without the card component still stay in the grid but are not tracked,
				// so lstPlayers can be shorter than pList.
				if ( null != lineupCardItem )
				{
					lineupCardItem.Init();
					lineupCardItem.Apply( setInfo, pitcher );
					lineupCardItem.SetSelected( setInfo );
					lineupCardItem.onClickCard	=	OnClickCard;
					lineupCardItem.onPressCard	=	OnPressCard;
					// Dictionary.Add throws if two cards report the same uniqueID.
					dicCardList.Add( lineupCardItem.uniqueID, lineupCardItem );
					
					lstPlayers.Add( pitcher );
				}
				
			}
			uiGrid.Reposition();
		}
		
		// Scrolls back to the start once all cards are laid out.
		uiScrollView.ResetPosition();
	}
	public void SetSelectActive( LineupBoxSetInfo setInfo )
	{
		if ( null != dicCardList )
		{
			foreach ( KeyValuePair< int, AuctionLineupCardItemUI > card in dicCardList )
			{
				card.Value.SetSelected( setInfo );
			}
		}
	}

	public void OnClickCard( int uID )
	{
		if( onClickCard != null )
			onClickCard( uID );
	}
	public void OnPressCard( int uID )
	{
		if( onPressCard != null )
			onPressCard( uID );
	}
}
