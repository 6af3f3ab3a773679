/// <summary>
/// Message codes for live versus matches, numbered upward from PROTOCOL_BEGIN, so every member's
/// value is its position in the list; inserting or removing a member shifts every later code.
/// </summary>
public enum PROTOCOL_TYPE_AX
{
	/// <summary>
	/// Members take 10001 onward by declaration order, so client and server must share this exact
	/// order.
	/// </summary>
	PROTOCOL_BEGIN	= 10000, // page_match_server
	R_USER_JOIN,	// 경기방 유저 접속
	A_USER_JOIN,	// 경기방 접속성공
	N_PLAYER_STATUS,	// 경기중 선수 상태변경 알림
	E_PLAYER_STATUS,	// 경기중 선수 상태변경 알림
	N_MATCH_STATUS,		// 경기 상태변경 알림
	E_MATCH_STATUS,		// 경기 상태변경 알림
	N_MATCH_BUFFITEM,	// 버프 아이템 효과
	E_MATCH_INFO,		// 경기정보
	N_MATCH_LATENCY,	// 경기 대전상대 레이턴시 확인
	E_MATCH_LATENCY,	// 경기 대전상대 레이턴시 확인
	E_MATCH_BATTER_ADMISSION,	// 타석입장
	E_MATCH_RUNNER_INFO,		// 각 베이스상태 정보
	N_MATCH_BALL_COUNT,
	E_MATCH_BALL_COUNT,
	E_MATCH_PREPARE2THROW,
	N_MATCH_PREPARE2THROW_BATTER_COMPLETE,
	N_MATCH_PREPARE2THROW_PITCHER_COMPLETE,
	E_MATCH_PREPARE2THROW_PITCHER_COMPLETE,
	E_MATCH_THROW,
	E_MATCH_TURNEND,
	N_MATCH_BUNT,
	E_MATCH_BUNT,
	N_MATCH_SWING,
	E_MATCH_SWING,
	N_MATCH_HIT,
	E_MATCH_HIT,
	N_MATCH_THROWEND,
	E_MATCH_THROWEND,
	N_MATCH_ATTACKER_BASE_REACH,
	E_MATCH_ATTACKER_BASE_REACH,
	N_MATCH_ATTACKER_CHANGE_TOBASE,
	E_MATCH_ATTACKER_CHANGE_TOBASE,
	N_MATCH_DEFENDER_THROW,
	E_MATCH_DEFENDER_THROW,
	N_MATCH_DEFENDER_RUN_TO_BASE,
	E_MATCH_DEFENDER_RUN_TO_BASE,
	N_MATCH_DEFENDER_BASE_REACH,
	E_MATCH_DEFENDER_BASE_REACH,
	N_MATCH_DEFENDER_BASE_TAG,
	E_MATCH_DEFENDER_BASE_TAG,
	N_MATCH_LEAD,
	E_MATCH_LEAD,
	/// <summary>
	/// These placeholders hold their slots so later codes keep their numbers; removing them
	/// renumbers every following message.
	/// </summary>
	NOT_USED_10044,
	NOT_USED_10045,
	N_MATCH_SWITCH_DEFFORM,
	E_MATCH_SWITCH_DEFFORM,
	N_MATCH_PAUSE,		// 일시정지
	E_MATCH_PAUSE,
	N_MATCH_PLAYER_CHANGE,	// 선수 교체 (타자교체/투수교체)
	E_MATCH_PLAYER_CHANGE,
	E_MATCH_INNING_CHANGE,	// 이닝교체
	E_MATCH_GAME_SCORE,	// 점수
	E_MATCH_GAME_RESULT,	// 경기 결과
	N_MATCH_EMOTICON,	// 이모티콘
	E_MATCH_EMOTICON,

	N_MATCH_DEFENDER_ERROR,	// 수비자 에러 (VS 관전자용)
	N_MATCH_SITUATION,		// 동시진행 상황시 주고받는 정보
	E_MATCH_SITUATION,
	E_MATCH_TEAM_ADJUST,	// 팀 상향/하향 평준화
	N_MATCH_TAG,		// 태그
	E_MATCH_TAG,
	E_BM_USER_OUT,		// 경기방 유저 접속종료

	N_STAFF_OPERATION,
	E_STAFF_OPERATION,
	N_STAFF_OPERATION_REFRESH,
	E_STAFF_OPERATION_REFRESH,
	
	N_WATCHER_CAHT,
	E_WATCHER_CAHT,

	/// <summary>
	/// Marks the end of the versus range; new messages go above it so existing codes stay put.
	/// </summary>
	VERSUS_MAX,

}

/// <summary>
/// Club server message codes, counting upward from 11000 in declaration order like the versus
/// range.
/// </summary>
public enum PROTOCOL_TYPE_CX
{
	PROTOCOL_BEGIN = 11000, // 시작
		R_CLUB_USERJOIN,			// 클럽서버에 유저가 접속 했음.
		A_CLUB_USERJOIN,			// 유저 접속 성공.
		R_CLUB_INFO,				// 클럽 정보 요청
		A_CLUB_INFO,				// 클럽 정보 전달
		R_CLUB_QUIT,				// 클럽 탈퇴 요청
		A_CLUB_QUIT,				// 클럽 탈퇴 전달
		R_CLUB_JOIN_RECV_INFO,		// 클럽 가입 신청/ 철회 내역
		A_CLUB_JOIN_RECV_INFO,		// 클럽 가입 신청/ 철회 내역
		R_CLUB_JOIN_RECV_CONFIRM,		// 클럽 가입요청 승인
		A_CLUB_JOIN_RECV_CONFIRM,		// 클럽 가입요청 승인
		R_CLUB_JOIN_RECV_DENY,		// 클럽 가입 요청 거절
		A_CLUB_JOIN_RECV_DENY,		// 클럽 가입 요청 거절
		E_CLUB_NEW_MEMBERJOIN,		// 새로운 클럽 멤버 가입
		R_CLUB_CHAT,				// 클럽 채팅
		A_CLUB_CHAT,				// 클럽 채팅
		R_CLUB_OCCUPY_MATCH_INFO,			// 클럽 권역전 경기 정보 
		A_CLUB_OCCUPY_MATCH_INFO,			// 클럽 권역전 경기 정보 
		R_CLUB_MEMBER_LEVEL_CHANGE,	// 클럽원 직급 변경 요청
		A_CLUB_MEMBER_LEVEL_CHANGE,	// 클럽원 직급 변경 요청
		E_CLUB_LEVEL_UP,			// 클럽 레벨업
		R_CLUB_ATTENDANCE_RECV,		// 클럽 출석 정보 요청
		A_CLUB_ATTENDANCE_RECV,		// 클럽 출석 정보 전달
		R_CLUB_MISSION_INFO,		// 클럽 미션 정보
		A_CLUB_MISSION_INFO,		// 클럽 미션 정보
		R_CLUB_MISSION_REWARD,		// 클럽 보상미션 보상획득 처리
		A_CLUB_MISSION_REWARD,		// 클럽 보상미션 보상획득 처리
		N_CLUB_DAILY_UPDATE,		// 클럽 데일리 상태 알림 (접속시, 포인트 증가시)
		R_CLUB_MEMBER_EXPEL,		// 클럽원 추방 처리
		A_CLUB_MEMBER_EXPEL,		// 클럽원 추방 처리
		E_CLUB_OTHER_MEMBER_EXPEL,	// 클럽원 추방 처리

		R_CLUB_REGIST_NOTICE,		// 클럽 공지 등록
		A_CLUB_REGIST_NOTICE,		// 클럽 공지 등록
		R_CLUB_COMMUNITY_INFO,		// 클럽 activity feed, 공지, 채팅 정보
		A_CLUB_COMMUNITY_INFO,		// 클럽 activity feed, 공지, 채팅 정보
		E_CLUB_NEWSFEED,			// 뉴스피드 생성 알림 :  {RCClubInfo.cs} 클래스 데이터 전달
		E_CLUB_NOTICE,				// 클럽 공지 작성 알림 :  {RCClubInfo.cs} 클래스 데이터 전달
		E_CLUB_CHAT,				// 클럽 채팅 입력 알림 :  {RCClubInfo.cs} 클래스 데이터 전달
		E_CLUB_MISSION,				// 클럽 미션 진행 종료 알림

		R_CLUB_NEWSFEED_INFO,	// 클럽 뉴스피드 정보
		A_CLUB_NEWSFEED_INFO,	// 클럽 뉴스피드 정보
		R_CLUB_ONLINE_MEMBER,	// 클럽 접속 정보
		A_CLUB_ONLINE_MEMBER,	// 클럽 접속 정보
		E_CLUB_REDBEAN_UPDATE,	// 클럽 레드빈 변경 알림

		R_CLUB_BUFF_CHANGE_CONFIRM,		// 레드빈 버프 변경 요청
		A_CLUB_BUFF_CHANGE_CONFIRM,		// 레드빈 버프 변경 요청
		E_CLUB_BUFF_CHANGE,				// 레드빈 버프 변경 처리 결과


		/// <summary>
		/// Explicitly restarts numbering at 11100, so the earlier club codes can grow up to 11099
		/// without colliding with this block.
		/// </summary>
		R_CLUB_OCCUPY_PARTY_LIST = 11100,	// 클럽 파티 리스트 정보
		A_CLUB_OCCUPY_PARTY_LIST,			// 클럽 파티 리스트 정보
		R_CLUB_OCCUPY_PARTY_DETAIL,			// 클럽 파티 상세 정보
		A_CLUB_OCCUPY_PARTY_DETAIL,			// 클럽 파티 상세 정보
		R_CLUB_OCCUPY_PARTY_REGIST,			// 클럽 파티 선수 등록
		A_CLUB_OCCUPY_PARTY_REGIST,			// 클럽 파티 선수 등록
		R_CLUB_OCCUPY_PARTY_REGIST_CANCLE,	// 클럽 파티 선수 등록 취소
		A_CLUB_OCCUPY_PARTY_REGIST_CANCLE,	// 클럽 파티 선수 등록 취소
		R_CLUB_OCCUPY_PARTY_CHANGE_SEND,	// 클럽 파티 선수 변경 요청
		A_CLUB_OCCUPY_PARTY_CHANGE_SEND,	// 클럽 파티 선수 변경 요청
		R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE,	// 클럽 파티 선수 변경 요청 취소
		A_CLUB_OCCUPY_PARTY_CHANGE_CANCLE,	// 클럽 파티 선수 변경 요청 취소
		R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM,	// 클럽 파티 선수 변경 요청 승인
		A_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM,	// 클럽 파티 선수 변경 요청 승인
		R_CLUB_OCCUPY_PARTY_CHANGE_DENY,	// 클럽 파티 선수 변경 요청 거절
		A_CLUB_OCCUPY_PARTY_CHANGE_DENY,	// 클럽 파티 선수 변경 요청 거절
		R_CLUB_OCCUPY_PARTYMATCH_INFO,			// 클럽 파티 매칭 경기 정보 //파티 선수 등록 정보도 동일하게 사용
		A_CLUB_OCCUPY_PARTYMATCH_INFO,			// 클럽 파티 매칭 경기 정보
		R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH, // 파티 신규 경기 생성 요청
		A_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH, // 파티 신규 경기 생성 응답
		E_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH,	// 파티 신규 경기 생성 알림
		E_CLUB_OCCUPY_BLIND_OFF,		// 보호 시간이 완료됨.
		E_CLUB_OCCUPY_MATCH_END,		// 경기가 종료되었음. 승패 처리 후 조건 부합시 봉인.

		E_CLUB_MONEY,		// 클럽 머니 갱신

		/// <summary>
		/// Its value follows the last member, so it moves whenever a message is appended.
		/// </summary>
		PROTOCOL_END,
}
