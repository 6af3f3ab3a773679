/*
 * One button of the recruit lobby, turned by Apply into the auction, scout, piece or draft entry:
 * it sets the title, fills up to four title/description rows from the matching manager singleton,
 * and toggles the event and lock overlays. Update keeps the scout countdowns and the draft timer
 * current and has the scout manager remove scouters whose time has run out, rebuilding the scout
 * rows when that happens. Press and release swap the background sprite and label colours, and each
 * click handler reports a ButtonType through onClickScene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerRecruitLobbyItemUI : UIBase
{
	[SerializeField] private UILabel		label_Title;
	[SerializeField] private UISprite[]		sprite_Background;
	[SerializeField] private UILabel[]		label_DescTitle;
	[SerializeField] private UILabel[]		label_Desc;
	[SerializeField] private GameObject		go_LockGroup;
	[SerializeField] private GameObject		go_EventGroup;
	[SerializeField] private NoticeMarkUI   ui_NoticeMark;

	public PlayerRecruitLobbySceneUI.dgOnClickScene onClickScene { get; set; }

	/// <summary>
	/// Max means no type has been applied yet, so Update refreshes neither the scout nor the draft
	/// rows.
	/// </summary>
	private PlayerRecruitLobbySceneUI.ButtonType btnType = PlayerRecruitLobbySceneUI.ButtonType.Max;


	private AuctionManager	auctionMgr		{ get { return Singleton<AuctionManager>.Inst; } }
	private ScoutManager	scoutMgr		{ get { return Singleton<ScoutManager>.Inst; } }
	private PlayerPieceManager PlayerPieceMgr{ get { return Singleton<PlayerPieceManager>.Inst; } }
	private PlayerDraftManager draftMgr { get { return Singleton<PlayerDraftManager>.Inst; } }

	public override void Init()
	{
		ResetDescInfo();
		SetLock( false );
	}

	/// <summary>
	/// Both refreshes check btnType themselves, so only the scout or draft item does work here; the
	/// notice-mark check runs for every item.
	/// </summary>
	public void Update()
	{
		UpdateScouterTime();
		UpdateDraftExpireTime();
		Manage.Utility.CheckNoticeMark_PlayerDraft();
	}

	public void Apply( PlayerRecruitLobbySceneUI.ButtonType type )
	{
		btnType = type;

		switch( type )
		{
		case PlayerRecruitLobbySceneUI.ButtonType.Auction:			SetAuction();		break;
		case PlayerRecruitLobbySceneUI.ButtonType.Scout:			SetScout();			break;
		case PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece:		SetPlayerPiece();		break;
		case PlayerRecruitLobbySceneUI.ButtonType.PlayerDraft:		SetPlayerDraft();		break;
		}

		// Leaves the item in its unpressed look after filling it.
		OnRelease();
	}

	private void SetAuction()
	{
		SetTitle( 901024 );
		// Row 0 shows the sell count over its maximum, such as 3/10, and row 1 the sold count.
		SetDescInfo( 0, 901027, auctionMgr.lobbyInfo.btSell + "/" + auctionMgr.lobbyInfo.btSellMax );
		SetDescInfo( 1, 901028, auctionMgr.lobbyInfo.usSold.ToString() );
		// Either a nonzero event percentage or a nonzero event sell count turns the event overlay
		// on.
		SetEvnetInfo( ( 0 < auctionMgr.lobbyInfo.btEventPer || 0 < auctionMgr.lobbyInfo.btEventSell ) ? true : false );
	}

	private void SetScout()
	{
		SetTitle( 901025 );
		ResetDescInfo();

		// Each non-null scouter, after sorting by kind, takes the next row, so the first one fills
		// row 0.
		int index = 0;
		scoutMgr.lstLobbyScouter.Sort( scoutMgr.CompareByScoutKind );
		foreach( var lobbyInfo in scoutMgr.lstLobbyScouter )
		{
			if( lobbyInfo == null ){ continue; }

			int descTitleID = 0;
			switch( lobbyInfo.btScoutKind )
			{
				case 1: descTitleID = 901033; break;
				case 2: descTitleID = 901032; break;
				case 3: descTitleID = 901031; break;
				case 4: descTitleID = 901030; break;
			}

			// Kinds 1 to 4 index entry-time slots 0 to 3; remaining time is the expiry seconds
			// minus the whole seconds elapsed since that entry time.
			TimeSpan timeSpan = (System.DateTime.Now - scoutMgr.m_EnterLobbySceneTime[lobbyInfo.btScoutKind-1]);
			var remainTime = lobbyInfo.nExpireSecond - (int)timeSpan.TotalSeconds;

			SetDescInfo( index, descTitleID, string.Empty );
			SetScouterTimeInfo( index, remainTime );

			++index;
		}

		// With no scouters left, row 2 shows the 901037 text instead.
		if( scoutMgr.lstLobbyScouter.Count == 0 )
		{
			SetDescInfo( 2, 901037, string.Empty );
		}

		bool isEventLabel = false;
		if( scoutMgr.IsActiveScoutOptionEvent() || scoutMgr.IsActiveFreeEventByAllKind() || scoutMgr.IsActiveScoutDispatchSaleByAllKind() )
		{
			isEventLabel = true;
		}
		SetEvnetInfo( isEventLabel );
	}

	private void SetPlayerPiece()
	{
		SetTitle( 901026 );

		// A zero isEvent shows the lock overlay and no description row.
		if( 0 == PlayerPieceMgr.pieceLobbyInfo.isEvent )
		{
			SetLock( true );
			SetEvnetInfo( false );
		}
		else
		{
			SetDescInfo( 0, 901034, PlayerPieceMgr.pieceLobbyInfo.exchangeCount.ToString() );
			SetEvnetInfo( true );
		}
	}

	private void SetPlayerDraft()
	{
		SetTitle( 934029 );
		ResetDescInfo();

		RefreshPlayerDraft();
	}

	private void RefreshPlayerDraft()
	{
		// Progress and result modes show pick count and end time, reset mode shows the time until
		// begin, and any other state shows the 934030 text in row 2.
		if( draftMgr.isProgressMode || draftMgr.isResultMode )
		{
			SetDraftExpireTime();
		}
		else if( draftMgr.isResetMode )
		{
			SetDraftResetExpireTime();
		}
		else
		{
			SetDescInfo( 2, 934030, string.Empty );
		}
	}

	private void SetDraftExpireTime()
	{
		// Row 0 formats current picks against the draft list count; row 1's title switches to
		// 934032 once the end time has passed or picks are maxed.
		SetDescInfo( 0, 934031, Manage.Utility.GetStringFormat( 934033, draftMgr.currPickCount, draftMgr.lstDrafts.count ) );
		var descTitleID = draftMgr.endTime.isExpire || draftMgr.isMaxPick ? 934032 : 934075;
		SetDescInfo( 1, descTitleID, GetDraftExpireTime() );
	}

	private void SetDraftResetExpireTime()
	{
		SetDescInfo( 0, 934079, string.Empty );
		// Row 1 gets an empty title and only the countdown text.
		SetDescInfo( 1, string.Empty, GetDraftResetExpireTime() );
	}

	private string GetDraftResetExpireTime()
	{
		// Same largest-unit cascade as GetDraftExpireTime, counted down to beginTime, with the
		// 934080 text once it has passed.
		if( draftMgr.beginTime.isExpire )
		{
			return Manage.Utility.GetString( 934080 );
		}

		if( 0 < draftMgr.beginTime.days )
			return string.Format( "{0} {1} {2}", Manage.Utility.GetStringFormat( 934001, draftMgr.beginTime.days ), Manage.Utility.GetStringFormat( 934002, draftMgr.beginTime.hours ), Manage.Utility.GetString( 934005 ) );
		if( 0 < draftMgr.beginTime.hours )
			return string.Format( "{0} {1} {2}", Manage.Utility.GetStringFormat( 934002, draftMgr.beginTime.hours ), Manage.Utility.GetStringFormat( 934003, draftMgr.beginTime.minutes ), Manage.Utility.GetString( 934005 ) );
		if( 0 < draftMgr.beginTime.minutes )
			return string.Format( "{0} {1} {2}", Manage.Utility.GetStringFormat( 934003, draftMgr.beginTime.minutes ), Manage.Utility.GetStringFormat( 934004, draftMgr.beginTime.seconds ), Manage.Utility.GetString( 934005 ) );
		if( 0 < draftMgr.beginTime.seconds )
			return string.Format( "{0} {1}", Manage.Utility.GetStringFormat( 934004, draftMgr.beginTime.seconds ), Manage.Utility.GetString( 934005 ) );

		return string.Empty;
	}

	private string GetDraftExpireTime()
	{
		// Ending the draft or reaching the pick limit both show the 934034 text, whatever time
		// remains. Otherwise the two largest nonzero units are shown: 0 days 3 hours 15 minutes
		// gives the 934002 and 934003 texts plus 934005, seconds alone give two parts, and all
		// zero gives an empty string.
		if( draftMgr.endTime.isExpire || draftMgr.isMaxPick )
		{
			return Manage.Utility.GetString( 934034 );
		}

		if( 0 < draftMgr.endTime.days )
			return string.Format( "{0} {1} {2}", Manage.Utility.GetStringFormat( 934001, draftMgr.endTime.days ), Manage.Utility.GetStringFormat( 934002, draftMgr.endTime.hours ), Manage.Utility.GetString( 934005 ) );
		if( 0 < draftMgr.endTime.hours )
			return string.Format( "{0} {1} {2}", Manage.Utility.GetStringFormat( 934002, draftMgr.endTime.hours ), Manage.Utility.GetStringFormat( 934003, draftMgr.endTime.minutes ), Manage.Utility.GetString( 934005 ) );
		if( 0 < draftMgr.endTime.minutes )
			return string.Format( "{0} {1} {2}", Manage.Utility.GetStringFormat( 934003, draftMgr.endTime.minutes ), Manage.Utility.GetStringFormat( 934004, draftMgr.endTime.seconds ), Manage.Utility.GetString( 934005 ) );
		if( 0 < draftMgr.endTime.seconds )
			return string.Format( "{0} {1}", Manage.Utility.GetStringFormat( 934004, draftMgr.endTime.seconds ), Manage.Utility.GetString( 934005 ) );

		return string.Empty;
	}

	private void UpdateDraftExpireTime()
	{
		// Rebuilds the whole draft item on each call, hiding all rows first so a mode change
		// leaves no stale row.
		if( btnType == PlayerRecruitLobbySceneUI.ButtonType.PlayerDraft )
		{
			SetPlayerDraft();
		}
	}

	private void SetTitle( int stringID )
	{
		UIUtil.SetLabel( label_Title, stringID );
	}

	private void SetDescInfo( int index, int descTitleID, string desc )
	{
		SetDescInfo( index, Manage.Utility.GetString( descTitleID ), desc );
	}

	/// <summary>
	/// Index must be 0 to 3 to match the four row labels; both labels are switched on here and are
	/// only hidden again by ResetDescInfo.
	/// </summary>
	private void SetDescInfo( int index, string descTitle , string detailDesc )
	{
		UIUtil.SetActive( label_DescTitle[index], true );
		UIUtil.SetLabel( label_DescTitle[index], descTitle );
		
		UIUtil.SetActive( label_Desc[index], true );
		UIUtil.SetLabel( label_Desc[index], detailDesc );
	}

	private void ResetDescInfo()
	{
		for( int i=0; i<4; i++ )
		{
			UIUtil.SetActive( label_DescTitle[i], false );
			UIUtil.SetActive( label_Desc[i], false );
		}
	}

	private void SetEvnetInfo( bool isActive )
	{
		UIUtil.SetActive( go_EventGroup, isActive );
	}

	private void SetLock( bool isActive )
	{
		UIUtil.SetActive( go_LockGroup, isActive );
	}

	private void UpdateScouterTime()
	{
		if( btnType != PlayerRecruitLobbySceneUI.ButtonType.Scout ){ return; }

		int index = 0;
		foreach( var lobbyInfo in scoutMgr.lstLobbyScouter )
		{
			if( lobbyInfo == null ){ continue; }
			
			TimeSpan timeSpan = (System.DateTime.Now - scoutMgr.m_EnterLobbySceneTime[lobbyInfo.btScoutKind-1]);
			var remainTime = lobbyInfo.nExpireSecond - (int)timeSpan.TotalSeconds;
			SetScouterTimeInfo( index, remainTime );
			++index;
		}

		RefreshScouterList();
	}

	/// <summary>
	/// Negative remainders clamp to 0; 230 seconds shows as minutes 03 and seconds 50 in the 901036
	/// format.
	/// </summary>
	private void SetScouterTimeInfo( int index, int timer )
	{
		if( timer <= 0 ){ timer = 0; }
		UIUtil.SetLabel( label_Desc[index], Manage.Utility.GetStringFormat( 901036, ( timer / 60 ).ToString( "D2" ), ( timer % 60 ).ToString( "D2" ) ) );
	}

	private void RefreshScouterList()
	{
		// Expired kinds are collected first and removed after the loop, so the list being
		// enumerated is not changed mid-loop.
		List<Byte> list = new List<Byte>();

		foreach( var lobbyInfo in scoutMgr.lstLobbyScouter )
		{
			if( lobbyInfo == null ){ continue; }
			TimeSpan timeSpan = (System.DateTime.Now - scoutMgr.m_EnterLobbySceneTime[lobbyInfo.btScoutKind-1]);
			var remainTime = lobbyInfo.nExpireSecond - (int)timeSpan.TotalSeconds;
			
			if( remainTime <= 0 ) { list.Add( lobbyInfo.btScoutKind ); }
		}

		for( int i=0; i<list.Count; ++i )
		{
			scoutMgr.RemoveLobbyScouterInfo( list[i] );
		}

		// Redraws the scout rows only when something was removed.
		if( 0 < list.Count )
		{
			SetScout();
		}
	}

	/// <summary>
	/// Pressed shows background 1 and hides background 0, and the title and row colours swap
	/// between the pressed and released palettes.
	/// </summary>
	private void RefreshUIByMouseClickEvent( bool isPress )
	{
		UIUtil.SetActive( sprite_Background[0], ( isPress == true ) ? false : true );
		UIUtil.SetActive( sprite_Background[1], ( isPress == true ) ? true : false );

		label_Title.color = ( isPress == false ) ? ContentsColorTBL.GetColor( ContentsColorTBL.ColorType.BlueDull ) : ContentsColorTBL.GetColor( ContentsColorTBL.ColorType.Navy );

		for( int i=0; i<4; ++i )
		{
			label_DescTitle[i].color = ( isPress == false ) ? ContentsColorTBL.GetColor( ContentsColorTBL.ColorType.Navy ) : ContentsColorTBL.GetColor( ContentsColorTBL.ColorType.BlueDull );
			label_Desc[i].color = ( isPress == false )  ? ContentsColorTBL.GetColor( ContentsColorTBL.ColorType.Gray ) : ContentsColorTBL.GetColor( ContentsColorTBL.ColorType.BlueDull );
		}
	}

#region Mouse Event

	public void OnPress()
	{
		RefreshUIByMouseClickEvent( true );
	}

	public void OnRelease()
	{
		RefreshUIByMouseClickEvent( false );
	}

#endregion

#region ClickEvent

	public void OnAuction()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if( onClickScene != null )
		{
			onClickScene( PlayerRecruitLobbySceneUI.ButtonType.Auction );
		}
	}

	public void OnScout()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if( onClickScene != null )
		{
			onClickScene( PlayerRecruitLobbySceneUI.ButtonType.Scout );
		}
	}

	/// <summary>
	/// Routes through OnPlayerDraft, so it plays the same sound and reports ButtonType.PlayerDraft.
	/// </summary>
	public void OnPlayerPiece()
	{
		OnPlayerDraft();
	}

	public void OnPlayerDraft()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if( onClickScene != null )
		{
			onClickScene( PlayerRecruitLobbySceneUI.ButtonType.PlayerDraft );
		}
	}

#endregion
}
