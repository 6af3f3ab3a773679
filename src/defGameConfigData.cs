/// <summary>
/// Numbered values are not contiguous: 1 to 12 are pitch-time steps, 20 and 21 are around-base and
/// waiting steps, and 30 and 31 are calls made just before a pitch. New steps must not reuse a gap
/// by accident.
/// </summary>
public enum E_DEF_STEP_TYPE
{
	STEP_FRONT				= 1,	//앞투구시 첫 스탭
	STEP_BACK_FOREHAND		= 2,	//드래그(투구 준비 상태) - 후진 - 포핸드 백스탭
	STEP_BACK_BACKHAND		= 3,	//드래그(투구 준비 상태) - 후진 - 백핸드 백스탭

	STEP_FRONT_STOP			= 4,	//스톱(타자 기다리는 중) - 앞투구시 첫 스탭
	STEP_BACK_FOREHAND_STOP	= 5,	//스톱(타자 기다리는 중) - 드래그 - 후진 - 포핸드 백스탭
	STEP_BACK_BACKHAND_STOP	= 6,	//스톱(타자 기다리는 중) - 드래그 - 후진 - 백핸드 백스탭

	STAND_WAIT				= 7,	//드래그 후 대기 스탠딩 투구

	STEP_FOREHAND			= 8,	//포핸드 측면 
	STEP_FOREHAND_STOP		= 9,	//스톱(타자 기다리는 중)-포핸드 측면 
	STEP_BACKHAND			= 10,	//벡핸드 측면
	STEP_BACKHAND_STOP		= 11,	//스톱(타자 기다리는 중)-벡핸드 측면

	STEP_BACK				= 12,	//스톱(타자 기다리는 중) - 유후 

	STEP_AROUND				= 20,	//베이스 한바퀴 도는 스텝
	STEP_WAIT				= 21,	//타자 기다림.

	CALL_PLAY1				= 30,	//수비 보조에서 투구 하기 직전에 호출하는
	CALL_PLAY2				= 31,
}

/// <summary>
/// Each value is a group code times 100 plus a variant, so 302 is variant 2 of the one-step group
/// 3. Missing variants such as 502 or 601 leave gaps that must stay free.
/// </summary>
public enum E_DEF_THROW_TYPE_NEW
{
	/// <summary>
	/// None means no throw type was set, so the caller has to supply one by command.
	/// </summary>
	None = 0,	// deftypeSetting 시 없을땐 강제로 커맨드에서 하면되고

	// 주력 투구
	THROW_NORMAL1 = 101, // 기본

	// 반스텝
	THROW_HALFSTEP1 = 201, // 명중형(연출이 좀 어렵네...)
	THROW_HALFSTEP2 = 202, // 기본 나머진 
	THROW_HALFSTEP3 = 203,
	THROW_HALFSTEP4 = 204, 
	THROW_HALFSTEP5 = 205,

	// 1스텝
	THROW_ONESTEP1 = 301, // 기본
	THROW_ONESTEP2 = 302, // 스피드형
	THROW_ONESTEP3 = 303, // 무의식형
	THROW_ONESTEP4 = 304, // 최적형
	THROW_ONESTEP5 = 305, // 파워형
	THROW_ONESTEP4_2 = 306, // 몸돌려치기 

	// 백사이드(정면)
	THROW_BACKSIDE1 = 401, // 기본
	THROW_BACKSIDE2 = 402, // 밀어넣기 

	// 사이드 스텝(횡)
	THROW_SIDESTEP1 = 501, // 기본
	THROW_SIDESTEP3 = 503, //	제구형

	// 토스
	THROW_TOSS2 = 602, // 사이드
	THROW_TOSS3 = 603, // 파워
	THROW_TOSS4 = 604, // 밸런스
	THROW_TOSS5 = 605, // 제구
	THROW_TOSS6 = 606, // 흔들기
	THROW_TOSS8 = 608, // 무브
	THROW_TOSS9 = 609, // 기본 
	THROW_TOSS10 = 610, // 역동작
	THROW_TOSS11 = 611, // 직구

	// 턴형
	THROW_TURN1 = 701, // 기본
	THROW_TURN3 = 703, // 페이드 아웃형
	THROW_TURN4 = 704, // 무게 이동형(만들지 말자) 

	// 베이스
	THROW_BASESTEP = 801, // 끌고 들어가기 cg 자르고 부해봐야

	// 타자쪽 스탭만
	THROW_DOUBLESTEP1 = 901, // 중간에 밟고 멈추기

	// 그냥(무릎?)
	THROW_KNEE1 = 1001, // 기본(안에서 한바퀴)
	THROW_KNEE2 = 1002, // 미세

	// 손?
	THROW_HAND1 = 1101, // 벌어나나?

	// 이지
	THROW_EASY = 1201, // 1234543
	THROW_EASY2 = 1202, // 1234543(스탠)

	// 스탠딩
	THROW_STANDUP1 = 1301, // 기본
	THROW_STANDUP2 = 1302, // 이지

	// 베이스점프
	THROW_BASEJUMP1 = 1401, // 베이스점프
	THROW_JUGGLE1 = 1501, // 저글링
}
