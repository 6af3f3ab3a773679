/*
 * A popup box that shows the user's roster for auction contents: team info, a pitcher, batter or
 * staff list, staff effects, uniform and a weekly auction price graph. An Open overload activates
 * the box through MainUI and calls Apply. Apply stores the roster in the shared setInfo, fills the
 * roster-wide panels, and then calls RefreshUI, which chooses the player view or the staff view
 * from setInfo.lineupType. Picking a player sends a weekly graph request with that card's data,
 * and RefreshWeeklyAuctionPrice is the static entry that passes price data to the graph panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuctionLineupViewBoxUI : LineupViewGroupUI
{
	/// <summary>
	/// Shared view state that every refresh reads: contents type, roster number, lineup type, DH
	/// flag, starter number and selected player. It is created in Init and must exist before any
	/// Apply.
	/// </summary>
	LineupBoxSetInfo setInfo		{ get; set; }
	UserBase userBase				{ get { return Singleton< UserBase >.Inst; } }
	RosterManager rosterMgr			{ get { return Singleton< RosterManager >.Inst; } }
	StaffManager staffMgr			{ get { return Singleton< StaffManager >.Inst; } }
	CardManager cardMgr				{ get { return Singleton< CardManager >.Inst; } }
	ClubManager clubMgr				{ get { return Singleton< ClubManager >.Inst; } }

	public override void Init()
	{
		base.Init();

		setInfo							=	new LineupBoxSetInfo( LineupView.ContentsType.Auction ,false , LineupBoxSetInfo.SelectType.Only );
		setInfo.SetSelectType( LineupBoxSetInfo.SelectType.Only );
		setInfo.SetDHTypeByTeamNo( userBase.TeamNo, false );

		// Team base and club base info start hidden; RefreshStaffs shows them and RefreshPlayers
		// hides them again.
		groupTeamInfo.SetActive( true );
		groupSelectTap.SetActive( true );
		groupPlayerList.SetActive( true );
		groupStaffList.SetActive( true );
		groupStaffEffect.SetActive( true );
		groupUniformInfo.SetActive( true );
		groupTeamBaseInfo.SetActive( false );
		groupClubBaseInfo.SetActive( false );
		groupVersusRecord.SetActive( false );
		groupAcutionGraph.SetActive( true );

		// A group whose uiObject is null gets no callbacks, so its tabs or cards raise no events
		// here.
		if ( null != groupSelectTap.uiObject )
		{
			groupSelectTap.uiObject.onChangeTap		=	OnChangeLineup;
			groupSelectTap.uiObject.onChangeTapDH	=	OnChangeLineupDH;
			groupSelectTap.uiObject.onChangeRoster	=	OnChangeRoster;
		}
		if ( null != groupPlayerList.uiObject )
		{
			groupPlayerList.uiObject.onClickCard	=	OnClickPlayer;
		}

		BoxBaseFrameUI	boxBaseFrameUI	=	GetComponent< BoxBaseFrameUI >();
		if ( null != boxBaseFrameUI )
		{
			boxBaseFrameUI.SetTitleString( 900169 );
		}

		SetStaticUI();
	}
	/// <summary>
	/// Plays the cancel sound, hides the box and reports the close as handled.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		OnClose();
		return true;
	}
	void SetStaticUI()
	{
		UIUtil.SetLabel( transform, "Label_AuctionGraph", 900203, null );
	}

	public void OnClose()
	{
		SetActive( false );
	}

	/// <summary>
	/// Keeps the current roster number and re-applies it under the new contents type.
	/// </summary>
	public void Apply( LineupView.ContentsType type )
	{
		setInfo.SetContentsType( type );

		Apply( setInfo.rosterNo );
	}

	public void Apply( int _rosterNo )
	{
		setInfo.SetRosterNo( _rosterNo );
		Roster roster			=	rosterMgr.FindRoster( setInfo.rosterNo );
		// If the roster is not found, the roster-wide panels keep their previous content, but
		// RefreshUI still rebuilds the tab and list.
		if ( roster != null )
		{
			// The uniform is refreshed for the roster before the uniform panel reads
			// roster.uniformItemID.
			Manage.Utility.RefreshUniformToRoster( _rosterNo );

			if ( null != groupTeamInfo.uiObject )
			{
				groupTeamInfo.uiObject.SetTeamSymbolFromTeamID( userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32 );
				groupTeamInfo.uiObject.SetUserName( userBase.TeamName );
				groupTeamInfo.uiObject.SetUserNation( userBase.nNation );
			}

			if ( null != groupStaffEffect.uiObject )
			{
				groupStaffEffect.uiObject.Apply( staffMgr.BuildRoster( setInfo.rosterNo ), roster.GetLineupPlayers() );
			}
			if ( null != groupUniformInfo.uiObject )
			{
				groupUniformInfo.uiObject.Apply( userBase.TeamID, roster.uniformItemID );
			}
			if ( null != groupTeamBaseInfo.uiObject )
			{
				groupTeamBaseInfo.uiObject.Apply( _rosterNo );
			}
			if ( null != groupClubBaseInfo.uiObject )
			{
				groupClubBaseInfo.uiObject.Apply( clubMgr.userClub.clubBase );
			}
		}

		RefreshUI();
	}

	void RefreshUI()
	{
		if ( null != groupSelectTap.uiObject )
		{
			groupSelectTap.uiObject.Apply( setInfo, null, true );
		}

		// Pitcher and Batter share RefreshPlayers, which chooses the list from setInfo. Any other
		// lineup type leaves the lists unchanged.
		switch ( setInfo.lineupType )
		{
		case LineupBoxSetInfo.LineupType.Pitcher:
			RefreshPlayers( );
			break;
		case LineupBoxSetInfo.LineupType.Batter:
			RefreshPlayers( );
			break;
		case LineupBoxSetInfo.LineupType.Staff:
			RefreshStaffs();
			break;
		}
	}

	void RefreshPlayers( )
	{
		groupStaffList.SetActive( false );
		groupPlayerList.SetActive( true );
		groupTeamBaseInfo.SetActive( false );
		groupClubBaseInfo.SetActive( false );
		groupAcutionGraph.SetActive( true );

		// Selection is cleared before the list is rebuilt, so the cards start unselected until the
		// first player is auto-picked below.
		setInfo.SelPlayersClear();

		Roster roster		=	rosterMgr.FindRoster( setInfo.rosterNo );
		if ( roster != null )
		{
			List< PlayerBase > pList;

			// Pitcher mode takes the pitchers. With DH it takes all lineup batters, and without DH
			// it asks for batters using setInfo.starterNo.
			if ( setInfo.isPitcherType ) pList	=	roster.GetLineupPitchers();
			else if ( setInfo.isDH ) pList		=	roster.GetLineupBatters();
			else pList							=	roster.GetLineupBatters( setInfo.starterNo );

			if ( null != groupPlayerList.uiObject )
			{
				groupPlayerList.uiObject.Apply( setInfo, pList, null, false, true );
				groupPlayerList.uiObject.SetSelectActive( setInfo );
			}

			// Auto-selects the first card, which also sends the graph request for it. An empty
			// list leaves no player selected.
			if ( 0 < pList.Count )
			{
				OnClickPlayer( pList[ 0 ].uniqueID );
			}
		}
	}

	void RefreshStaffs()
	{
		groupStaffList.SetActive( true );
		groupPlayerList.SetActive( false );
		groupTeamBaseInfo.SetActive( true );
		groupClubBaseInfo.SetActive( true );
		groupAcutionGraph.SetActive( false );

		setInfo.SelPlayersClear();

		if ( null != groupStaffList.uiObject )
		{
			groupStaffList.uiObject.Apply( staffMgr.FindRoster( setInfo.rosterNo ) );
		}
	}

	/// <summary>
	/// When a player is selected, the graph data's today price is set first. Today's info is then
	/// added, and the result goes to the graph panel; nothing happens without a graph panel.
	/// </summary>
	void RefreshAuction( Auction.WeeklyPrice graphData )
	{
		if ( null != groupAcutionGraph.uiObject )
		{
			if ( setInfo.isSelPlayer )
			{
				graphData.SetToday( graphData.todayPrice );
			}
			graphData.AddAuctionInfo( graphData.todayInfo );

			groupAcutionGraph.uiObject.Apply( graphData );
		}

	}

	/// <summary>
	/// These tab handlers return early when the value has not changed, so tapping the active tab
	/// does not rebuild the list.
	/// </summary>
	void OnChangeRoster( int rosterNo )
	{
		if ( setInfo.rosterNo == rosterNo ) return;

		Apply( rosterNo );
	}

	void OnChangeLineup( LineupBoxSetInfo.LineupType type )
	{
		if ( setInfo.lineupType == type ) return;

		setInfo.SetLineupType( type );

		RefreshUI();
	}

	void OnChangeLineupDH( bool bDHo )
	{
		if ( setInfo.isDH == bDHo ) return;

		setInfo.SetDHType( bDHo );

		RefreshUI();
	}

	/// <summary>
	/// setInfo.SetPlayer decides isSelPlayer, so the check below reads the state after the click.
	/// The request sends the card's playerID, its enchant narrowed to a byte, and breakValue.
	/// </summary>
	void OnClickPlayer( int uID )
	{
		setInfo.SetPlayer( uID );

		if ( null != groupPlayerList.uiObject )
		{
			groupPlayerList.uiObject.SetSelectActive( setInfo );
		}

		if ( setInfo.isSelPlayer )
		{
			PlayerBase player	=	cardMgr.FindCard( uID );

			if ( player != null )
			{
				Singleton< DataGlobalProtocol >.Inst.OnSend_R_AUCTION_WEEKLY_GRAPH( player.playerID, (byte)player.playerEnchant, player.breakValue );
			}
		}
	}

	/// <summary>
	/// After the user confirms, it shows the waiting UI and loads the team manage scene with
	/// argument 1 for roster 1 and 2 for any other roster.
	/// </summary>
	public void OnClick_ChangeLineup()
	{
		MessageBoxUI.Open( MsgType.OkCancel, ( MsgID id ) =>
		{
			if ( id == MsgID.Ok )
			{
				WaitingUI.Active( true );
				AppScene.Load( SceneType.TeamManageScene, setInfo.rosterNo == 1 ? 1 : 2 );
			}
		}, NotiType.Alert,912097,912098);
	}

	/// <summary>
	/// Each static entry activates the same box id and resource through MainUI and returns null
	/// without applying if activation fails.
	/// </summary>
	public static AuctionLineupViewBoxUI Open( LineupView.ContentsType type )
	{
		AuctionLineupViewBoxUI	boxUI	=	MainUI.ActiveUI< AuctionLineupViewBoxUI >( UI.AuctionLineupViewBox, new UIResc( "BoxUI/AuctionLineupViewBoxUI" ), true, false );
		if ( null != boxUI )
		{
			boxUI.Apply( type );
		}
		return boxUI;
	}

	public static AuctionLineupViewBoxUI Open( int _rosterNo )
	{
		AuctionLineupViewBoxUI	boxUI	=	MainUI.ActiveUI< AuctionLineupViewBoxUI >( UI.AuctionLineupViewBox, new UIResc( "BoxUI/AuctionLineupViewBoxUI" ), true, false );
		if ( null != boxUI )
		{
			// The contents type is forced to Auction before the roster is applied.
			boxUI.setInfo.SetContentsType( LineupView.ContentsType.Auction );
			boxUI.Apply( _rosterNo );
		}
		return boxUI;
	}

	public static AuctionLineupViewBoxUI RefreshWeeklyAuctionPrice( Auction.WeeklyPrice data )
	{
		AuctionLineupViewBoxUI	boxUI	=	MainUI.ActiveUI< AuctionLineupViewBoxUI >( UI.AuctionLineupViewBox, new UIResc( "BoxUI/AuctionLineupViewBoxUI" ), true, false );
		if ( null != boxUI )
		{
			boxUI.RefreshAuction( data );
		}
		return boxUI;
	}
}
