/*
 * Holds the four lobby items, fills each with the button type of its index, relays their clicks
 * upward with a sound, and shows a shared event banner when a scout or auction event is active.
 */
using UnityEngine;

public class PlayerRecruitLobbySelectUI : UIBase
{
	[SerializeField] private PlayerRecruitLobbyItemUI[]		uiLobbyItemList = null;
	[SerializeField] private GameObject						go_EventGroup = null;
	[SerializeField] private UILabel						label_Event = null;

	public PlayerRecruitLobbySceneUI.dgOnClickScene onClickScene { get; set; }

	public override void Init()
	{
		base.Init();

		// The loop assumes uiLobbyItemList has at least ButtonType.Max entries; null entries are
		// skipped.
		for( int i=0; i<(int)PlayerRecruitLobbySceneUI.ButtonType.Max; ++i )
		{
			if( uiLobbyItemList[i] != null )
			{
				uiLobbyItemList[i].Init();
			}
		}

		UIUtil.SetActive( go_EventGroup, false );
		UIUtil.SetLabel( label_Event, 900923 );
	}

	public override bool Shuts()
	{
		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply()
	{
		for( int i=0; i<(int)PlayerRecruitLobbySceneUI.ButtonType.Max; ++i )
		{
			if( uiLobbyItemList[i] != null )
			{
				// Array order must follow the enum: slot 0 is auction, 1 scout, 2 piece, 3 draft.
				uiLobbyItemList[i].Apply( (PlayerRecruitLobbySceneUI.ButtonType)i );
				uiLobbyItemList[i].onClickScene = OnClickScene;
			}
		}

		SetEventGroup();
	}

	private void SetEventGroup()
	{
		bool isActive = false;

		var scouterMgr = Singleton< ScoutManager >.Inst;
		if( scouterMgr != null )
		{
			if( scouterMgr.IsActiveScoutOptionEvent() || scouterMgr.IsActiveFreeEventByAllKind() || scouterMgr.IsActiveScoutDispatchSaleByAllKind() )
			{
				isActive = true;
			}
		}

		var auctionMgr = Singleton< AuctionManager >.Inst;
		// The auction check only runs when no scout event has already turned the banner on.
		if( auctionMgr != null && isActive == false )
		{
			if( auctionMgr.lobbyInfo.IsActiveConcessionEvent() || auctionMgr.lobbyInfo.IsActiveSellEvent() )
			{
				isActive = true;
			}
		}

		UIUtil.SetActive( go_EventGroup, isActive );
	}

	public void OnClickScene( PlayerRecruitLobbySceneUI.ButtonType btn )
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if( onClickScene != null )
		{
			onClickScene( btn );
		}
	}

	public void OnClickEvent()
	{
		Net.GProtocol.OnSend_R_EVENT_POPUP_INFO( 0 );
	}
}
