/*
 * Sub-scene for action or simulation versus play. On Enter it wires the mode UI's callbacks, asks
 * the server for versus info on the first entry, and redraws from setInfo on later entries. Every
 * Execute updates the season date and the ticket refill timer. Joining runs penalty, ticket and
 * contract checks in that order, then opens a waiting box whose confirm sends the join request.
 * Tab clicks either switch between the two sub-scenes or load another scene.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

//--------------------------------------------------
//--------------------------------------------------
// VersusModeScene
//--------------------------------------------------
//--------------------------------------------------
public class VersusModeScene : VersusSubScene
{
	/// <summary>
	/// Set when the first versus info request goes out, so later Enter calls redraw from held data
	/// instead of asking again; no shown code resets it.
	/// </summary>
	private bool isSendPacket;

	public VersusMode.SetInfo setInfo { get; private set; }

	public VersusModeSceneUI versusModeUI { get; private set; }

	public IVersusMode iVsMode { get; private set; }

	//--------------------------------------------------
	// override
	//--------------------------------------------------
	public 
	VersusModeScene( VersusScene root, Versus.eModeType type ) : 
	base( root, (type == Versus.eModeType.Action) ? VersusSubScene.Type.VersusAction : VersusSubScene.Type.VersusSimul )
	{
		 // The mode type chosen for the base call picks the sub-scene: Action gives the action
		 // one, and any other type gives the simulation one.
		 setInfo = new VersusMode.SetInfo( type );

		// UI 초기화
		if( null != versusModeUI )
			versusModeUI.Init();
	}
	public override void Enter()
	{
		base.Enter();

		versusModeUI = sceneUI.ActiveVersusModeUI();
		if( null != versusModeUI )
		{
			versusModeUI.onClickMode = OnClickTab;
			versusModeUI.onInningRule = OnClickInningRule;
			versusModeUI.onInGameStart = OnMatchJoin;
			versusModeUI.onRosterChange = OnClickRosterChange;
			versusModeUI.onHistory = OnClickRecordHistory;
			versusModeUI.onRankHistory = OnClickRankHistory;
			versusModeUI.onClickWatch = OnClickWatch;
		}

		if( isSendPacket == false )
		{
			isSendPacket = true;
			sceneProtocol.OnSend_R_VERSUS_INFO( setInfo.modeType );
		}
		else
		{
			Refresh();
		}

		// 업적에 의한 상점 닫힘
		RefreshUI.Register( "VersusTicket", RefreshType.Shop_Close, OnRefreshVersusTicket );
	}
	public override void Execute()
	{
		base.Execute();

		// 모드 별 게임 초기화 시간 갱신
		UpdateDateInfo();

		// 모드 별 사용 가능한 이용권 시간 갱신
		UpdateTicketInfo();
	}
	public override void Exit()
	{
		EffectVersusGrade.Close();

		versusModeUI = null;
		sceneUI.InactiveVersusModeUI();
		// Removes the shop-close refresh that Enter registered under the same key, so the ticket
		// callback stops once the scene is left.
		RefreshUI.Remove( "VersusTicket" );
		base.Exit();
	}
	public override bool OnBack()
	{
		return false;
	}

	//--------------------------------------------------
	// ALL
	//--------------------------------------------------
	public override void Refresh()
	{
		if( null != versusModeUI )
			versusModeUI.Apply( setInfo );
	}
	private void UpdateDateInfo()
	{
		bool bExpired = versusMgr.vsDescInfo.seasonExpireTime.isExpire;
		// While the season is running, the info request is sent at most once, and the date redraw
		// is skipped for that frame.
		if( bExpired == false && isSendPacket == false )
		{
			isSendPacket = true;
			sceneProtocol.OnSend_R_VERSUS_INFO( setInfo.modeType );
			return;
		}

		versusModeUI.uiTopBarBox.ApplyDateInfo( versusMgr.vsDescInfo );
	}
	public void UpdateTicketInfo()
	{
		bool bFullTime = Versus.Utility.IsFullTicket( versusMgr.vsDescInfo.ticketCount );
		if( bFullTime == false )
		{
			// When tickets are below full and the refill timer has run out, one ticket is added
			// and the timer restarts. For example, a count of 2 becomes 3 and fullness is checked
			// again. The new count goes to the server only once vsDescInfo is initialized.
			bool bRefilleTime = versusMgr.vsDescInfo.ticketRefillTime.isExpire;
			if( bRefilleTime == true )
			{
				versusMgr.vsDescInfo.ticketCount += 1;
				versusMgr.vsDescInfo.ticketRefillTime.Active( Versus.Utility.ticketRefilleTime );

				bFullTime = Versus.Utility.IsFullTicket( versusMgr.vsDescInfo.ticketCount );
				if( versusMgr.vsDescInfo.isInitialize == true )
					sceneProtocol.OnSene_R_VERSUS_TICKET( versusMgr.vsDescInfo.ticketCount );
			}
		}

		// Passes true while tickets are below full and false once they are full.
		versusModeUI.uiTopBarBox.ApplyTicketInfo( versusMgr.vsDescInfo, bFullTime == false );
	}
	// 업적으로인한 상점 닫힘 일 경우
	void OnRefreshVersusTicket()
	{
		sceneProtocol.OnSend_R_VERSUS_INFO( setInfo.modeType );
	}

	void OnPrevWeeklyReward()
	{
		// 이전시즌 결과 UI
		if( setInfo.vsInfo.isPrevResultValid == true )
		{
			VersusWeeklyRewardBoxUI
			uiWeeklyRewardBox = VersusWeeklyRewardBoxUI.Open( setInfo.vsInfo );
			OnLog_VersusEndLog( setInfo.modeType );
		}
	}
	private void OnLog_VersusEndLog( Versus.eModeType eMode )
	{
		VersusInfo vInfo = versusMgr.GetVersusInfo( eMode );
		Log.LogStringUtility	strGoalID = new Log.LogStringUtility();
		// Entries with a null result, goal info or goal data are skipped. Each kept goal is
		// refreshed against vInfo before its id and a 1 or 0 satisfy flag are added, so both lists
		// stay in the same order.
		foreach( Versus.RewardInfo.GoalResult goarResult in vInfo.rewardInfo.goldResults )
			if( goarResult != null && goarResult.goalInfo != null && goarResult.goalInfo.goalData != null ) {
				goarResult.goalInfo.Refresh( vInfo );
				strGoalID.Add( "GoalID", goarResult.goalInfo.goalData.uID );
				strGoalID.Add( "IsSatisfy", goarResult.goalInfo.isSatisfy ? 1 : 0 );
			}

		Singleton<UserBase>.Inst.InitPrevExchange();
		// The goal ids and satisfy flags are sent as comma-joined strings, together with the rank
		// fields from resultInfo.
		Log.LogSystem.OnSend_VersusEnd_Log( ( int )vInfo.modeType, vInfo.resultInfo.rank_Point, vInfo.resultInfo.rank_Team,
			vInfo.resultInfo.rank_Successive, vInfo.resultInfo.rank_AVG, vInfo.resultInfo.rank_HomeRun, vInfo.resultInfo.rank_ERA,
			vInfo.resultInfo.rank_StrikeOut, strGoalID.ToString( "GoalID", Log.LogStringUtility.StringFormat.Comma ),
			strGoalID.ToString( "IsSatisfy", Log.LogStringUtility.StringFormat.Comma )
		);
	}
	//--------------------------------------------------
	// CallBack
	//--------------------------------------------------
	private void OnClickTab( VersusMode.ModeMoveType type )
	{
		// Action and Simul change state inside the versus scene, Friendly and HallofFame load
		// other scenes, and any other value does nothing.
		switch( type )
		{
		case VersusMode.ModeMoveType.Action:
			sceneMgr.ChangeState( VersusSubScene.Type.VersusAction, false );
			break;
		case VersusMode.ModeMoveType.Simul:
			sceneMgr.ChangeState( VersusSubScene.Type.VersusSimul, false );
			break;
		case VersusMode.ModeMoveType.Friendly:
			AppScene.Load( SceneType.FriendScene, false );
			break;
		case VersusMode.ModeMoveType.HallofFame:
			AppScene.Load( SceneType.MissionScene, 4, false );
			break;
		}
	}
	private void OnClickInningRule( Match.GameRule rule, Versus.eInningType inning )
	{
		setInfo.vsInfo.setInfo.SetGameRule( rule );
		setInfo.vsInfo.setInfo.SetPlayInning( inning );

		versusModeUI.SetInningRule( setInfo );
	}
	private void OnMatchJoin()
	{
		// A penalty blocks first with a short message. Next, a ticket count of zero or less offers
		// the shop. Only after both checks is the mode type set and the roster checked.
		if( setInfo.vsInfo.isPenalty == true ) {
			MessageUI.Active( 913068, 1.5f );
			return;
		}

		// 시간이용권 부족
		if( versusMgr.vsDescInfo.ticketCount <= 0 ) {
			MessageBoxUI.Open( MsgType.OkCancel, OnMsgItemShop, NotiType.Question, 911005, 912042 );
			return;
		}
		versusMgr.SetModeType( setInfo.modeType );
		ApplyMatchJoin();
	}
	/// <summary>
	/// Differs from OnClickRankHistory only in the last ranking argument (1 here, 0 there); both
	/// then ask for the player record.
	/// </summary>
	private void OnClickRecordHistory()
	{
		// 랭킹 정보 요청
		sceneProtocol.OnSene_R_VERSUS_RANKING_USER( setInfo.vsInfo.playType, Versus.eRankType.RankPoint, 1 );
		// 경기내역 정보 요청
		sceneProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
	}
	private void OnClickRankHistory()
	{
		// 랭킹 정보 요청
		sceneProtocol.OnSene_R_VERSUS_RANKING_USER( setInfo.vsInfo.playType, Versus.eRankType.RankPoint, 0 );
		// 경기내역 정보 요청
		sceneProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
	}
	// 우승자 경기 관전하기
	private void OnClickWatch( Versus.eModeType type )
	{
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_VERSUS_TOP_RANKER_ROOM(( byte )( int )type);
	}

	// 맵버 변경
	void OnClickRosterChange( IVersusMode uiVsMode )
	{
		if( setInfo.vsInfo == null || setInfo.vsInfo.setInfo == null )
			return;

		// Kept so that OnApplyPlayRoster, which runs after the dialog closes, can push the new
		// roster to the same mode UI.
		iVsMode = uiVsMode;
		
		// 변경하시겠습니까? Dialogure
		MessageBoxUI.Open( MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151 );
	}
	void OnApplyPlayRoster( MsgID id )
	{
		if( id == MsgID.Ok )
		{
			int roster = Manage.Utility.GetChangeRoster( setInfo.vsInfo.setInfo.playRoster );
			// Applies only when GetChangeRoster returns a different roster, and setInfo is updated
			// before the mode UI.
			if( roster != setInfo.vsInfo.setInfo.playRoster )
			{
				setInfo.vsInfo.setInfo.SetPlayRoster( roster );
				if( iVsMode != null )
					iVsMode.SetRoster( roster );
			}
		}
	}

	private void ApplyMatchJoin()
	{
		int iLiabilityCount = 0;
		List<PlayerBase> playerList = null;

		// Fills playerList and iLiabilityCount for the current play roster, with 5 as the second
		// argument. A positive liability count blocks the join outright. Any listed players open
		// the recharter box, and an empty list starts the match.
		Manage.Utility.GetRecharterPlayerList( setInfo.vsInfo.playRoster, 5, out playerList, out iLiabilityCount );
		if( 0 < iLiabilityCount )
		{
			MessageUI.Active( 912032, 3, true, true );
		}
		else if( 0 < playerList.Count )
		{
			PlayerRecharterBoxUI uiPlayerRecharterBox = PlayerRecharterBoxUI.Open( playerList );
			if( null != uiPlayerRecharterBox )
			{
				// Confirming goes to the owning scene's recharter send. Cancelling falls to
				// OnStopPlayerRecharter, which may still let the match start.
				uiPlayerRecharterBox.onRecharterOK = scene.OnSendPlayerRecharter;
				uiPlayerRecharterBox.onRecharterCancel = OnStopPlayerRecharter;
			}
		}
		else
		{
			// 경기 시작
			OnStartMatch();
		}
	}
	/// <summary>
	/// After a cancelled recharter, the match can still start behind a confirm dialog unless the
	/// roster holds a player whose contract has ended. In that case only an alert is shown, and a
	/// null vsInfo also takes the alert path.
	/// </summary>
	private void OnStopPlayerRecharter()
	{
		//  계약 종료 선수가 로스터에 포함 되어있는지 확인
		if( setInfo.vsInfo != null &&
			Manage.Utility.IsExistsContractEndPlayer( setInfo.vsInfo.playRoster ) == false )
		{
			// 계약금 관련 처리 진행 가능하시다면 DialogBox띄우기
			MessageBoxUI.Open( MsgType.OkCancel, OnMsgMatchStart, NotiType.Question, 911094, 911095 );
		}
		else
		{
			// 엔트리를 변경후 매치에 참여 가능합니다. DialogBox 띄우기
			MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, 911096, 911097 );
		}
	}
	private void OnStartMatch()
	{
		// The join request is sent from the waiting box's callback, and cancelling the box sends
		// the cancel request.
		VersusMatchWaitingBoxUI matchWaitingBox = VersusMatchWaitingBoxUI.Open( OnSendVersusJoinPacket );
		if( matchWaitingBox != null )
			matchWaitingBox.onCancelEvent = OnSendVersusCancel;
	}
	private void OnSendVersusCancel()
	{
		// 참여 취소 대기
		sceneProtocol.OnSend_R_VERSUS_CANCEL();
	}
	private void OnSendVersusJoinPacket()
	{
		//  참여대기
		sceneProtocol.OnSend_R_VERSUS_JOIN( setInfo.vsInfo.setInfo );
	}
	private void OnMsgMatchStart( MsgID id )
	{
		if( id == MsgID.Ok )
			// 경기 시작
			OnStartMatch();
	}
	public void OnMsgItemShop( MsgID id )
	{
		if( id == MsgID.Ok )
			ShopPopUp.Open( 3, 0 ); // 시간이용권 구입 페이지로 이동
	}
}
