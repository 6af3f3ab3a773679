using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 클럽 시스템 인터페이스
/// </summary>
public class ClubInterface {

	//-------------------------------------------------------------------------------------------------------
	// delegate
	// - callback 목록
	//-------------------------------------------------------------------------------------------------------
	private static System.Action<int>		OnPageClubHistory;		// 클럽 점거 기록 보기 콜백
	/// <summary>
	/// Declared but not assigned anywhere in this class.
	/// </summary>
	private static System.Action<int>		OnPageTeamHistory;		// 내팀 점거 기록 보기 콜백
	private static System.Action<int, int>	OnPageStadiumHistory;	// 경기장 점거 기록 보기 콜백
	private static System.Action			OnSuccessClubLeave;		// 클럽 탈퇴 성공 콜백
	private static System.Action			OnSuccessExpel;			// 클럽 회원 추방 성공 콜백

	//-------------------------------------------------------------------------------------------------------
	// property
	// - 필요한 클라스 관리자 목록
	//-------------------------------------------------------------------------------------------------------
	/// <summary>
	/// 클럽 씬 정보 리턴
	/// </summary>
	private static ClubScene clubScene {
		get {
			// Null whenever the active scene is not the club scene, so every public entry point
			// that starts with a clubScene check becomes a silent no-op outside it.
			return AppScene.sceneType == SceneType.ClubScene ? AppScene.scene as ClubScene : null;
		}
	}

	/// <summary>
	/// 클럽 메인 씬 정보 리턴
	/// </summary>
	private static ClubMainScene mainScene {
		get {
			// Returns the main screen only while the club scene's state manager is in Main. On sub
			// screens this is null even though clubScene is not.
			if( clubScene != null && clubScene.sceneMgr.currentState == ClubSubScene.Type.Main ) {
				return clubScene.sceneMgr.currentObject as ClubMainScene;
			}
			return null;
		}
	}

	/// <summary>
	/// 클럽 관리자 속성 리턴
	/// </summary>
	private static ClubManager clubMgr {
		get { return Singleton<ClubManager>.Inst; }
	}

	/// <summary>
	/// 네트워크 관리자 속성 리턴
	/// </summary>
	private static NetworkManager netMgr {
		get { return Singleton<NetworkManager>.Inst; }
	}

	//-------------------------------------------------------------------------------------------------------
	// callback
	// - 내부 함수로 하기전에 모두 이곳을 거쳐서 간다.
	//-------------------------------------------------------------------------------------------------------
	/// <summary>
	/// C 서버에 접속할 때 호출한다
	/// </summary>
	public static void OnConnectCServer() {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_CONNECT();
	}

	/// <summary>
	/// 접속 복귀 끝났을 때 호출
	/// </summary>
	public static void OnEnterCompelte() {
		if (clubScene == null) return;
		// The state must be set before AdjustScene, which lays out the scene for the current
		// state.
		clubMgr.OnStatus( ClubSceneState.Main );
		clubScene.AdjustScene();
	}

	/// <summary>
	/// 모든 접속이 끝났을 때 호출된다.
	/// </summary>
	public static void OnConnectComplete() {
		if (clubScene == null) return;
		// mainScene is not null-checked here, so this assumes the club scene is already in its
		// Main state; in any other state this line throws. The count is reset to zero before the
		// three requests below are sent.
		mainScene.loadDataCount = 0;
		// 랭크 정보 요청
		clubScene.sceneProtocol.OnSend_R_CLUB_MYCLUB_INFO();
		// 멤버 정보 요청
		clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LIST( clubMgr.clubBase.clubKey );
		// 커뮤니티 정보 요청
		clubScene.sceneProtocol.OnSend_R_CLUB_COMMUNITY_INFO( clubMgr.clubBase.clubKey );
	}

	/// <summary>
	/// 클럽 포인트 정보 갱신 요청
	/// </summary>
	public static void RefreshClubPoint() {
		// Both checks are needed: the point refresh only makes sense on the club main screen, and
		// mainScene can be null while clubScene is set.
		if (clubScene == null || mainScene == null) return;
		// 지주상 탭의 포인트 정보 갱신 요청
		if (mainScene.subSceneUI != null && mainScene.subSceneUI.uiSimpleInfo != null) {
			mainScene.subSceneUI.RefreshSimpleInfo();
			mainScene.subSceneUI.RefreshInfoList();
		}
	}

	/// <summary>
	/// 씬 이동을 서버에 요청했을 때 호출한다.
	/// </summary>
	public static void OnMoveScene( int sceneNo, int subSceneNo ) {
		AppMove.Action( sceneNo, subSceneNo );
	}

	/// <summary>
	/// 클럽 관계 서브 씬을 이동할 때 호출됨
	/// </summary>
	/// <param name="sceneState"></param>
	public static void OnMoveSubScene( ClubSceneState sceneState ) {
		if (clubScene == null) return;
		// Same order as above: the state is set first, then the scene is adjusted to match it.
		clubMgr.OnStatus( sceneState );
		clubScene.AdjustScene();
	}

	#region function

	public static void OnClubCreate( Club.ClubBase clubBase ) {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_CREATE( 
			clubBase.clubName,
			clubBase.description,
			clubBase.emblemKey,									// 클럽 엠블렘 번호
			(byte)clubBase.joinType,							// 클럽 가입 설정 상태
			(byte)clubBase.accessType,							// Access 설정 상태
			Manage.Utility.GetLineupTotalOverall( Roster.defRosterNo ), // 라인업 오버롤
			clubBase.nationNO
		);
	}

	public static void OnClubSearch( 
		string clubName,
		byte level,
		byte filterType,
		byte sortType,
		byte pageNO
	) {
		if (clubScene == null) return;	// 클럽씬이 아니면 취소
		clubScene.sceneProtocol.OnSend_R_CLUB_SEARCH( clubName, level, filterType, sortType, pageNO );
	}

	/// <summary>
	/// 특정 클럽으로 가입 요청
	/// </summary>
	public static void OnClubEnter( int clubKey, string userDesc ) {
		if (clubScene == null) return;	// 클럽씬이 아니면 취소

		// 라인업 오너롤
		int overall = Manage.Utility.GetLineupTotalOverall( Roster.defRosterNo );
		// The overall is truncated to a byte for this packet, so values above 255 wrap.
		// OnClubCreate sends the same value without the cast.
		clubScene.sceneProtocol.OnSend_N_CLUB_JOIN_SEND( clubKey, userDesc, (byte)overall );
	}

	/// <summary>
	/// 클럽 가입 취소
	/// </summary>
	public static void OnClubEnterCancel( int clubKey ) {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_SEND_CANCEL( clubKey );
	}

	/// <summary>
	/// 클럽 회원 정보 요청
	/// </summary>
	/// <param name="clubKey"></param>
	public static void OnMemberView( int clubKey ) {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LIST( clubKey );
	}

	/// <summary>
	/// 클럽 유저에 대해 승인요청
	/// </summary>
	/// <param name="userKey"></param>
	public static void OnUserJoinConfirm( int userKey ) {
		if (clubScene == null) return;

		Club.User myUser = clubMgr.myMemberInfo;
		if (myUser == null) return;

		// The caller's authority level is sent along so the request is judged against it; nothing
		// is sent if member info is missing.
		clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_RECV_CONFIRM( userKey, myUser.authLevel );
	}

	/// <summary>
	/// 클럽 유저에 대해 거절 요청
	/// </summary>
	/// <param name="userKeys"></param>
	public static void OnUserJoinReject( List<int> userKeys ) {
		if (clubScene == null) return;

		Club.User myUser = clubMgr.myMemberInfo;
		if (myUser == null) return;

		clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_RECV_DENY( userKeys, myUser.authLevel );
	}

	/// <summary>
	/// 유저 라인업 확인 요청
	/// </summary>
	/// <param name="userKey"></param>
	/// <param name="divisionNO"></param>
	public static void OnUserLineup( int userKey, byte divisionNO ) {
		if (clubScene == null) return;		// 클럽씬이 아니면 취소
		/// 탑클럽 랭커 뷰와 마이클럽 랭커 뷰는 클럽 씬에 있더라도 R_USER_LINEUP 관련 유처리를 해줘야 하기 때문에 강제 호출
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP( userKey, divisionNO, true, LineupView.ContentsType.UserView );
	}

	/// <summary>
	/// 마이 클럽 탈퇴
	/// </summary>
	public static void OnClubQuit() {
		if (clubScene == null) return;		// 클럽씬이 아니면 취소
		clubScene.sceneProtocol.OnSend_R_CLUB_QUIT();
	}

	/// <summary>
	/// 마이 클럽 팀 공지사항 등록
	/// </summary>
	/// <param name="idx"></param>
	/// <param name="desc"></param>
	public static void OnWriteNotice( int idx, string desc ) {
		if (clubScene == null) return;
		Club.ClubBase clubBase = clubMgr.clubBase;
		Club.User user = clubMgr.myMemberInfo;
		// Both the club and the caller's membership are required, and the notice slot index is
		// sent as a byte.
		if (clubBase == null || user == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_REGIST_NOTICE( clubBase.clubKey, user.authLevel, desc, (byte)idx );
	}

	/// <summary>
	/// 클럽 라이브 토크 UI 열기
	/// </summary>
	public static void OnOpenLiveTalk() {
		if (clubScene == null) return;		// 클럽씬이 아니면 취소
		ClubChatBoxUI.Open( new ClubChatBoxUI.SetInfo() {
			chattings = clubMgr.community.chatting,
		} );
	}

	/// <summary>
	/// 마이 클럽 라이브 토크 등록
	/// </summary>
	/// <param name="desc"></param>
	public static void OnWriteLiveTalk( string desc ) {
		if (clubScene == null) return;
		Club.ClubBase clubBase = clubMgr.clubBase;
		Club.User user = clubMgr.myMemberInfo;
		if (clubBase == null || user == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_CHAT( clubBase.clubKey, user.authLevel, desc );
	}

	/// <summary>
	/// 클럽 라이브 토크 갱신
	/// </summary>
	public static void OnUpdateLiveTalk() {
		if (clubScene == null) return;
		// 팝업 갱신
		ClubChatBoxUI.Update();
		// 로비 배경 갱신
		if (mainScene != null) {
			// subSceneUI is used without a null check here, unlike RefreshClubPoint, so this
			// assumes the main screen always has it while active.
			mainScene.subSceneUI.RefreshInfoList();
		}
	}

	/// <summary>
	/// 클럽 뉴스피드 정보 받기
	/// </summary>
	/// <param name="day"></param>
	public static void OnRecvNewsFeedInfo( int day ) {
		if (clubScene == null) return;
		Club.ClubBase clubBase = clubMgr.clubBase;
		if (clubBase == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_NEWSFEED_INFO( clubBase.clubKey, day );
	}
	#endregion


	/// <summary>
	/// 출석 보상 받기
	/// </summary>
	public static void OnDailyCheckRecv() {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_ATTENDANCE_RECV();
	}

	/// <summary>
	/// 출석 정보 요청
	/// </summary>
	public static void OnDailyCheckInfo() {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_ATTENDANCE_INFO();
	}

	#region Top Club Rank
	/// <summary>
	/// Opens with no data and page 0, and has no club-scene check, so the rank list must be filled
	/// in by a later OnTopClubRank reply.
	/// </summary>
	public static void OnOpenTopClubRank() {
		ClubTopRankBoxUI.Open( new ClubTopRankBoxUI.SetInfo() {
			lstRanker = null,
			pageNO = 0,
			myClubRank = 0,
		} );
	}

	/// <summary>
	/// 탑 클럽 랭크 페이지 요청
	/// </summary>
	/// <param name="pageNO"></param>
	public static void OnTopClubRank( int pageNO ) {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_TOP_RANK( pageNO );
	}
	#endregion

	#region Club Join
	/// <summary>
	/// 클럽 가입 요청리스트 요청
	/// </summary>
	public static void OnClubJoinRecvList( int pageNO ) {
		if (clubScene == null) return;
		// clubMgr comes from a singleton accessor, so the null check on it is defensive; the one
		// that matters is myMemberInfo, because the request needs the caller's authority level.
		if (clubMgr == null || clubMgr.myMemberInfo == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_RECV_INFO( clubMgr.myMemberInfo.authLevel, pageNO );
	}

	/// <summary>
	/// 클럽 가입 신청 리스트 요청
	/// </summary>
	public static void OnClubJoinSendList() {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_JOIN_SEND_INFO();
	}

	/// <summary>
	/// 클럽 참여 초대장리스트 요청
	/// </summary>
	public static void OnClubInviteRecvList() {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_INVITE_RECV_INFO();
	}
	#endregion

	#region Club Member
	/// <summary>
	/// 클럽 회원 등급 변경 패킷 전송
	/// </summary>
	public static void OnClubMemberAuthLevelChange( int userKey, ClubMemberLevel authLevel ) {
		if (clubScene == null) return;
		// myMemberInfo is dereferenced without a null check, unlike the join confirm and reject
		// paths, so calling this before member info is loaded throws.
		clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LEVEL_CHANGE( userKey, clubMgr.myMemberInfo.authLevel, authLevel );
	}
	/// <summary>
	/// 클럽 회원 추방 패킷 전송
	/// </summary>
	/// <param name="userKey"></param>
	public static void OnClubMemberExpel( int userKey ) {
		if (clubScene == null) return;
		// Same assumption as the level change: myMemberInfo must already be loaded.
		clubScene.sceneProtocol.OnSned_R_CLUB_MEMBER_EXPEL( userKey, clubMgr.myMemberInfo.authLevel );
	}
	#endregion

	#region Club Info
	/// <summary>
	/// 클럽 정보 변경 패킷 전송
	/// </summary>
	/// <param name="setInfo"></param>
	public static void OnClubInfoChange( ClubCreateBoxUI.SetInfo setInfo ) {
		if (clubScene == null) return;
		// myMemberInfo and setInfo.clubBase are both dereferenced unchecked.
		clubScene.sceneProtocol.OnSend_R_CLUB_INFO_CHANGE(
			(int)clubMgr.myMemberInfo.authLevel,			// 서버에서 체크 안하기 때문에 사용하지 않는다.
			setInfo.clubBase.clubName,						// 클럽 이름
			setInfo.clubBase.description,					// 클럽 설명
			setInfo.clubBase.emblemKey,						// 클럽 엠블렘 인텍스
			(int)setInfo.clubBase.joinType,					// 가입 설정 상태
			(int)setInfo.clubBase.accessType,				// Access 설정 상태
			setInfo.clubBase.nationNO						// 국가 속성 정보 추가
		);
	}
	#endregion

	#region Online Member
	/// <summary>
	/// 접속 멤버 정보 받기 요청 패킷 전송
	/// </summary>
	public static void OnClubOnlineMember() {
		if (clubScene == null) return;
		// clubBase is dereferenced without a check, so this needs club info to be loaded first.
		clubScene.sceneProtocol.OnSend_R_CLUB_MEMBER_LIST( clubMgr.clubBase.clubKey );
	}
	#endregion

	#region Club Buff
	/// <summary>
	/// 클럽 버프 리스트 요청
	/// </summary>
	public static void OnClubBuffList() {
		if (null == clubScene) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_BUFF_INFO();
	}

	/// <summary>
	/// 메인 UI 정보 갱신 요청
	/// </summary>
	public static void RefreshMainScene() {
		if (null == clubScene || mainScene == null) return;
		mainScene.Refresh();
	}
	#endregion

	#region Club Donate
	/// <summary>
	/// 클럽 기부 정보 요청
	/// </summary>
	public static void OnClubDonateInfo() {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_MONEY_DONATE_INFO();
	}

	/// <summary>
	/// 클럽 금전 기부
	/// </summary>
	public static void OnClubDonate( int gold, int cash, int cp, int exp ) {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_CLUB_MONEY_DONATE( gold, cash, cp, exp );
	}
	#endregion

	#region Occupy
	/// <summary>
	/// 홈 점령 정보 요청
	/// </summary>
	public static void OnOccupyInfo() {
		if (clubScene == null) {
			return;
		}
		clubScene.sceneProtocol.OnSend_R_CLUB_OCCUPY_INFO();
	}

	/// <summary>
	/// 우리 팀 점령 기록 조회
	/// </summary>
	public static void OnSendClubOccupyHistory() {
		if (clubScene == null) return;
		// Page 0 is sent as the first page of the club record; later pages come through the box
		// callbacks.
		clubScene.sceneProtocol.OnSend_R_CLUB_OCCUPY_RECORD_CLUB( 0 );
	}

	/// <summary>
	/// 점령 기록 보기 UI 열기
	/// </summary>
	/// <param name="setInfo"></param>
	public static void OnOpenClubOccupyHistoryBox( ClubOccupyHistory.SetInfo setInfo ) {
		// 점거 히스토리 열기
		if (setInfo != null) {
			// The callbacks are registered only when the box actually opened, so no paging is
			// wired to a null UI.
			var historyUI = ClubOccupyHistoryBoxUI.OpenBox( setInfo );
			if (null != historyUI) {
				// 페이지 변경 콜백을 등록한다.
				historyUI.onClickClubHistory = OnClickClubHistory;
				historyUI.onClickMyTeamHistory = OnClickTeamHistory;
				historyUI.onClickStadiumHistory = OnClickStadiumHistory;
			}
		}
	}

	/// <summary>
	/// 클럽 점령 기록 페이지 요청
	/// </summary>
	private static void OnClickClubHistory( int page ) {
		// The three page handlers have no club-scene check, so they rely on the history box only
		// existing while the club scene is loaded.
		clubScene.sceneProtocol.OnSend_R_CLUB_OCCUPY_RECORD_CLUB( page );
	}

	/// <summary>
	/// 내팀 점령 기록 페이지 요청
	/// </summary>
	private static void OnClickTeamHistory( int page ) {
		clubScene.sceneProtocol.OnSend_R_CLUB_OCCUPY_RECORD_I( page );
	}

	/// <summary>
	/// 경기장 점령 기록 페이지 요청
	/// </summary>
	private static void OnClickStadiumHistory( int page, int stadiumID ) {
		clubScene.sceneProtocol.OnSend_R_CLUB_OCCUPY_RECORD_STADIUM( page, stadiumID );
	}
	#endregion


	/// <summary>
	/// 상점 리스트
	/// </summary>
	public static void OnShopList( GoodsCategory category ) {
		if (clubScene == null) return;
		clubScene.sceneProtocol.OnSend_R_SHOP_CLUB_LIST( category );
	}



	/// <summary>
	/// 치명적인 에러 발생, 메인으로 되돌림
	/// </summary>
	public static void OnErrorMoveToMainMenu( int messageID, int messageSec ) {
		// The scene switch happens in the message callback, so the player sees the error before
		// leaving. No club-scene check is made, so this works from any scene.
		MessageUI.Active( messageID, messageSec, true, true, () => { AppScene.Load( SceneType.MainMenuScene, true ); }, false );
	}

	/// <summary>
	/// 메인으로 이동함
	/// </summary>
	/// <param name="messageID"></param>
	/// <param name="messageSec"></param>
	public static void OnErrorMoveToClubMain( int messageID, int messageSec ) {
		// OnMoveSubScene does nothing if the club scene has already gone by the time the message
		// closes.
		MessageUI.Active( messageID, messageSec, true, true, () => { OnMoveSubScene( ClubSceneState.Main ); }, false );
	}
}
