/// <summary>
/// Values run from 0 with no explicit numbers after the first, so inserting a member shifts every
/// later index. Any lookup keyed by position would then break.
/// </summary>
public enum E_PARAMETER_ATTACKER
{
	nSwingType	= 0,	//스윙타입
	nHitCancelType,		//싸인없이 힛취소-InField(ineffectual), Foul(ineffectual/effectual)	

	bReady,			//Idle->Ready 준비
	bSwing,			// Ready->Swing	스윙하라고
	bHit,			// 투수 방년 / 타자 힛
	bBunt,			// 번트

	bHitCancel,		// 싸인 힛취소
	bRunner,		// Runner 관련

	nReachType,		// 정지다, 세이프녀,
	nLeadReturnType,// 리드야 리턴이야?
	bMoveComplete,	// 이건 ㅅㅂ ㅇ....상태 내에서 최해 도착했는지 인지. 예를들어 한베이스 전진 리턴인데 베이스 도착하면 이케
	bSteal,			// 스틸 해?
	bStealReady,	// 스틸 준비해?
	bOut,			// 아웃? 세워세워?
	bMoveCast,		// 병살 체크

	tSlowMove,		// 강제주자 ㅅㅌㅊ
	tWalkMove,		// 강제주자 만루모드

	nSituationType,			// 공격 팀 상황
	nSituationDetailType,	// 스틸이나 밀어내기등 상황 표시

	bChangeInning,		// 이닝 체인지

	/// <summary>
	/// Keeps a tag-up from firing when a catch arrives while the runner is still moving.
	/// </summary>
	bTagupCancel,			// 터치업 돌다가 캣치 잡아서 send 되서 터지지 않도록

	// 애니메이션 재생관련 
	tTurn,
	tMove,
	tSituation,
	tBuntHit,
	tHit,
	tLeadReturn,	// 리드상태일때 리셋.
	tRunCastMove,	// 중복 방지
		
	bHRDerby,		// HR-Derby
	Value_1,
	
}
/// <summary>
/// Prefix D marks values that are set, S marks values read from situation logic, and X marks ones
/// not used. TOTAL counts the parameters.
/// </summary>
public enum E_PARAMETER_DEFENDER
{
	//D(설정) S(이자스식)
	nCommonType =0,		//D 외야 직선-플라이, 패스볼, 와일드 피치, 택치
	nCommonDetailType,	

	bSituation,			//S 공격팀에 따른 수비팀 특정 상황-본캐 주자 진루 밀어내기
	bPitcherThrow,		//도카타 피쳐 교체를 위해
	bPitcherHold,		//D Pitcher's view and run to first base / for not to break bunt situation
	bHit,			//D DefenseCatch/DefenseFail에서 Fly이냐 Ground Ball이냐 체크용
	nPitcherThrowType,	//D 도중에 변경되는 경우가 있다,
	bPitcherDefense,	//X Pitcher's work to Defense

	bCatcherCatch,		//D 캣처 잡아라
	bCatcherCatchCast,	//D 캐처 잡아서 팀원에게 송구
	bCatcherCatchEnd,	//D 캐처 잡네? 동작 이후 끝나는 건가...? Not use
	
	tSituationP,		//D 피쳐 동작 표시
	tSituationC,		//D 캐처 동작 표시
	tSituationD,		//D 수비 동작 표시

	bHomerunDerbyMode,


	TOTAL,
}
/// <summary>
/// The values are numbered explicitly, so inserting a member does not shift the others. 13 is the
/// next free number after tIntentionalWalk.
/// </summary>
public enum E_PARAMETER_JUDGE
{
	tSO 				= 0,	//Strike Only
	tStrike				= 1,	//Just a strike	
	tBall				= 2,	//볼	
	tFoul				= 3,	//파울	
	tHit				= 4,	//안타	
	tOut_Normal			= 5,	//정규 시간 아웃
	tOut_Dynamic		= 6,	//동적 시간 아웃
	tSafe_Normal		= 7,	//정규 시간 세이프 //터치했을때
	tSafe_Dynamic		= 8,	//동적 시간 세이프 //터치안해도 해당 베이스 도달
	tMove				= 9,	//이동시간 체크
		

	bMoveComplete		= 10,	//이동 완료 알림등
	bThrow				= 11,	//전투 종료시 공을 던져야 하는가?
	bLeft				= 12,	//왼손 왼발 이닝 체크

	tIntentionalWalk	= 13,	//고의볼넷
}
