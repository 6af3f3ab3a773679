/*
 * Runs the homerun mode's start screen as a sub-scene. Enter builds a batter-lineup selection from
 * the game set info's roster, wires the screen UI's button events to this class, and clears any
 * buffs chosen earlier. Enter also registers a ticket refresh that runs when the shop closes.
 * Refresh redraws the lineup, the buffs and the top info, and reapplies the default pitcher and
 * batter choice. Exit unhooks the UI and removes the registration. Starting a game needs a free
 * ticket; without one the player is offered the shop.
 */
using Manage;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HomerunStartScene : HomerunSubScene
{
	// UI Datas
	private HomerunStartSceneUI	homerunStartUI	= null;


	//-------------------------------------------------------------------------------------------------------
	// Scene 

	// Constructor
	public HomerunStartScene( HomerunScene root ) : base( root, Type.HomerunStart )
	{
	}

	// Proprerties
	public TeamManage.SetInfo	setInfo		{ get; private set; }

	public override void Enter()
	{
		base.Enter();

		// setInfo is built before the UI is hooked up, because OnClickLineupCard and
		// RefreshPlayerInfo both read it.
		setInfo = new TeamManage.SetInfo( TeamManage.ContentsType.HomeRunModeScene,
										  homerunMgr.GetGameSetInfo().selectRoster,
										  TeamManage.Roster.LineupType.Batter, true, true);

		// Refresh
		homerunStartUI = sceneUI.ActiveHomerunStartUI();
		if( null != homerunStartUI )
		{
			homerunStartUI.onClickPitcherRightHand = OnClickPitcherRightHand;
			homerunStartUI.onClickPitcherLeftHand = OnClickPitcherLeftHand;
			homerunStartUI.onClickLineupCard	= OnClickLineupCard;
			homerunStartUI.onClickSelectBuff	= OnClickSelectBuff;
			homerunStartUI.onClickStartGame		= OnClickStartGame;
		}

		// The buff reset is null-guarded here, while the pitcher and buff handlers below call the
		// set info without a check.
		if( homerunMgr.GetGameSetInfo() != null )
			homerunMgr.GetGameSetInfo().ResetBuffInfo();

		// The key "HomerunTicket" pairs this registration with the Remove in Exit.
		RefreshUI.Register("HomerunTicket", RefreshType.Shop_Close, OnRefreshHomerunTicket, false);

		scene.RefreshUI();
	}


	public override void Execute()
	{
		base.Execute();
		// Runs on every Execute, so the date display stays current while the scene is active.
		UpdateDateInfo();
	}

	public override void Exit()
	{
		// Release UI Event
		homerunStartUI = null;
		// The field is cleared before the UI is deactivated, so the null-guarded refresh methods
		// do nothing after Exit.
		sceneUI.InactiveHomerunStartUI();

		RefreshUI.Remove("HomerunTicket");

		base.Exit();
	}

	public override bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		// The manager is set back to Main before the scene switches to HomerunMain.
		homerunMgr.OnStatus(Homerun.HomerunState.Main);
		sceneMgr.ChangeState(Type.HomerunMain);

		return true;
	}

	// Refresh
	public void Refresh()
	{
		RefreshPlayerInfo();
		RefreshBuffItemInfo();
		// Runs after the lineup refresh, so a card can be selected from the freshly placed lineup.
		SetDefaultSelect();

		// TopInfo
		if( null != homerunStartUI )
		{
			homerunStartUI.RefreshTopInfo( homerunMgr );
		}
	}

	public void RefreshPlayerInfo()
	{
		if( null == homerunStartUI )
			return;

		homerunStartUI.RefreshPlayerInfo( setInfo, GetPlayerBaseByBatterLineup() );
	}

	public void RefreshBuffItemInfo()
	{
		if( null == homerunStartUI )
			return;

		homerunStartUI.RefreshBuffItemInfo();
	}

	public void UpdateDateInfo()
	{
		if( null != homerunStartUI )
		{
			homerunStartUI.UpdateDateInfo();
		}
	}

	public void UpdateTicketInfo()
	{
		if( null != homerunStartUI )
		{
			homerunStartUI.SetHomerunTicketInfo();
		}
	}


	//-------------------------------------------------------------------------------------------------------
	// Buttons

	public void SetDefaultSelect()
	{
		// Calls this class's handler directly, not the UI's, so right hand is set with no sound
		// and without the already-selected check.
		OnClickPitcherRightHand();

		Homerun.GameSetInfo	gameSetInfo = homerunMgr.GetGameSetInfo();
		if( null != gameSetInfo )
		{
			// A stored batter id above 0 is selected again. Otherwise the card in the first lineup
			// slot is picked.
			if( 0 < gameSetInfo.selectBatterUniqueID )
			{
				OnClickLineupCard( gameSetInfo.selectBatterUniqueID );
			}
			else
			{
				SetSelectSortFirstPlayer();
			}
		}
	}

	// 1번 Slot에 있는 Player를 선택하도록 지정.
	private void SetSelectSortFirstPlayer()
	{
		homerunStartUI.uiLineupInfo.SetSelectFirstPlayer();
	}

	public void OnClickLineupCard( int nUniqueID )
	{
		PlayerBase pBase = null;
		// With no target card yet, the clicked card is highlighted, and the target is stored only
		// if the card manager finds it.
		if( !setInfo.isDestCard )
		{
			homerunStartUI.uiLineupInfo.uiLineupGroup.SetSelectCard( nUniqueID, true, Card.SelectType.Dest );

			pBase = Singleton<CardManager>.Inst.FindCard( nUniqueID );
			if( null != pBase )
			{
				setInfo.SetDestInfo( pBase, setInfo.destSelType );
			}
		}
		else
		{
			// Clicking the current target again only re-highlights it and returns early, so the
			// stored batter id and the info panel stay as they were.
			if( setInfo.destUID == nUniqueID )
			{
				nUniqueID = setInfo.destUID;
				homerunStartUI.uiLineupInfo.uiLineupGroup.SetSelectCard( nUniqueID, true, Card.SelectType.Dest );
				return;
			}
			else
			{
				// Switching cards clears the old highlight before the new card is highlighted.
				homerunStartUI.uiLineupInfo.uiLineupGroup.SetSelectCard( setInfo.destUID, false, Card.SelectType.Dest );
				homerunStartUI.uiLineupInfo.uiLineupGroup.SetSelectCard( nUniqueID, true, Card.SelectType.Dest );

				pBase = Singleton<CardManager>.Inst.FindCard( nUniqueID );
				setInfo.SetDestInfo( pBase, setInfo.destSelType );
			}
		}
		// Stored on the manager so SetDefaultSelect can select the same batter again on the next
		// refresh.
		homerunMgr.SetSelectBatterUID(nUniqueID);

		// 선택 정보 배치.
		homerunStartUI.uiSelectPlayerInfo.Apply( setInfo.destUID );
	}

	// 라인업 정보
	private List<PlayerBase> GetPlayerBaseByBatterLineup()
	{
		return cardMgr.GetRosterBatters();
	}

	// 선택한 버프 정보
	public void OnClickSelectBuff( int buffID, bool bActive )
	{
		Homerun.GameSetInfo	setInfo = homerunMgr.GetGameSetInfo();
		// The integer id from the UI is cast to BuffItemEffectType.
		setInfo.ActiveBuffItem( (BuffItemEffectType)buffID, bActive );
	}

	private void OnClickPitcherRightHand()
	{
		Homerun.GameSetInfo	gameSetInfo = homerunMgr.GetGameSetInfo();
		gameSetInfo.SetPitcherType( Homerun.SelectPitcherType.Right_Hand );
	}

	private void OnClickPitcherLeftHand()
	{
		Homerun.GameSetInfo	gameSetInfo = homerunMgr.GetGameSetInfo();
		gameSetInfo.SetPitcherType( Homerun.SelectPitcherType.Left_Hand );
	}

	// 시작하기
	public void OnClickStartGame()
	{
		// 잔여 티켓 개수가 0개 이면 
		if( homerunMgr.GetBaseInfo().freeTicketCount == 0 )
		{
			// A count of exactly 0 opens an OK/Cancel question box, and no start request is sent.
			MessageBoxUI.Open( MsgType.OkCancel, OnMessageItemShop, NotiType.Question, Utility.GetString(914022), Utility.GetString(914041) );
		}
		else
		{
			AppSound.PlayUISound(UIEffectSound.Ok);
			// Protocol
			sceneProtocol.OnSend_R_HOMERUNMODE_START();
		}
	}

	// 잔여 티켓 개수가 0개 일 때
	private void OnMessageItemShop( MsgID id )
	{
		if( id == MsgID.Ok )
		{
			// The shop opens only on OK. When it closes, the Shop_Close registration from Enter
			// asks the server for the ticket state again.
			ShopPopUp.Open(3, 0);
		}
	}

	private void OnRefreshHomerunTicket()
	{
		sceneProtocol.OnSend_R_HOMERUNMODE_TICKET();
	}
}
