using UnityEngine;

public enum PushType
{
	None = -1,
	ALL = 0,
	SHOP = 1,
	TRAINING = 2,
	AUCTION = 3,
	TURNVERSUS = 4,
	LUCKYBALL = 5,
	OCCUPY = 6,
	DRAFT = 7,
}
/// <summary>
/// 구단ID - 구단 칼라
/// </summary>
public enum DefaultTeamColor
{
	TGR_MAIN = 1,
		TGR_SUB,
		LTR_MAIN,
		LTR_SUB,
		AXR_MAIN,
		AXR_SUB,
		DBR_MAIN,
		DBR_SUB,
		BNR_MAIN,
		BNR_SUB,
		HDR_MAIN,
		HDR_SUB,
		FLR_MAIN,
		FLR_SUB,

		Max,
}

/// <summary>
/// Starts at 1, so Max is 5 and one above the real count of groups.
/// </summary>
public enum SoundGroupType
{
	BGM = 1,
		Effect,
		Cheer,
		Commentary,

		Max,
}
/// <summary>
/// 실제 시뮬 결과 타입
/// </summary>
public enum SimulationResult
{
	_NONE = 0,
		_BALLS,                        /// 볼넷
		_BALLS_1POINT,                 /// 볼넷 1점
		_STRIKE_OUT,                   /// 삼진
		_HIT,                          /// 단타
		_HIT_1POINT,                   /// 단타 1점
		_HIT_2POINT,                   /// 단타 2점...
		_HIT_2BASE,                    /// 2루타
		_HIT_2BASE_1POINT,            
		_HIT_2BASE_2POINT,
		_HIT_2BASE_3POINT,
		_HIT_3BASE,                   /// 3루타
		_HIT_3BASE_1POINT,
		_HIT_3BASE_2POINT,
		_HIT_3BASE_3POINT,
		_OUTFIELD_F_OUT,             /// 외야 정직선 아웃
		_OUTFIELD_F_OUT_2BASE_2_3BASE_OUT, /// 외야 플라이 아웃 - 주자 2루에서 3루진루후 홈아웃
		_OUTFIELD_F_OUT_2BASE_2_3BASE,    /// 외야 플라이 아웃 - 주자 2루에서 3루진루
		_OUTFIELD_F_OUT_3BASE_2_HOME_OUT, /// 외야 플라이 아웃 - 주자 3루에서 홈진루후 아웃
		_OUTFIELD_F_OUT_3BASE_2_HOME_1POINT, /// 외야 플라이 아웃 - 주자 3루에서 홈진루후 득점
		_OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT, /// 외야 플라이 아웃 - 주자 2,3루에서 3,홈진루후 득점
		_INFIELD_B_OUT,              
		_INFIELD_B_2OUT,
		_INFIELD_B_1BASE_2_2BASE_OUT,
		_INFIELD_B_OUT_3BASE_2_HOME_1POINT,
		_INFIELD_B_3BASE_2_HOME_OUT,
		_INFIELD_B_2OUT_3BASE_2_HOME_1POINT,
		_INFIELD_B_2OUT_23BASE_2_3HOME_1POINT,
		_INFIELD_B_2OUT_13BASE_2_2HOME_1POINT, /// 내야 땅볼 더블플레이 - 주자 1,3루에서 2,홈진루후 득점
		_STEAL_12BASE,               /// 도루 1루->2루...
		_STEAL_12BASE_FAIL,
		_STEAL_23BASE,
		_STEAL_23BASE_FAIL,
		_STEAL_3HBASE,
		_STEAL_3HBASE_FAIL,
		_HOMERUN_1RUNNER,             /// 홈런
		_HOMERUN_2RUNNER,
		_HOMERUN_3RUNNER,
		_HOMERUN_4RUNNER,
};
/// <summary>
/// 실제 필드에 표시되는 주자의 상태
/// </summary>
public enum SimulationRunnerInfo
{
	_NB_RUNNER = 0,                   /// 주자 없음
		_1B_RUNNER,                    /// 1루주자
		_2B_RUNNER,                    /// 2루주자
		_3B_RUNNER,                    /// 3루주자
		_12B_RUNNER,                   /// 1,2루 주자
		_23B_RUNNER,                   /// 2,3루 주자
		_13B_RUNNER,                   /// 1,3루 주자
		_AB_RUNNER,                    /// 만루주자
};
/// <summary>
/// 시뮬 턴 결과 타입
/// </summary>
public enum SimulationTurnResult
{
	_NONE = 0,
		_CHANGE_PITCHER,               /// 투수 교체
		_NEXT_BATTER,                  /// 다음 타자
		_STEAL_BASE,                   /// 도루
		_SCORE,                        /// 득점
		_INNING_CHANGE,                /// 이닝 교체
		_GAME_END,                     /// 경기 종료
};
/// <summary>
/// 퀘스트 조건 타입
/// </summary>
public enum SkillTermsType
{
	// 이닝
	eTerms_FirstStageInning = 1,
		eTerms_MiddleStageInning,
		eTerms_LastStageInning,
		eTerms_OverStageInning, 
		eTerms_NowInningCheck,

		// 승점
		eTerms_Lose,
		eTerms_Draw,
		eTerms_Win,
		eTerms_LoseRunCountCheck,
		eTerms_WinRunCountCheck, 

		// 현재 타석/타구 주자
		eTerms_NoRunner,
		eTerms_ScoringRunner,
		eTerms_1BaseRunner,
		eTerms_2BaseRunner,
		eTerms_3BaseRunner,
		eTerms_FullBaseRunner,

		// 수비 위치
		eTerms_Infielder,
		eTerms_Outfielder,
		eTerms_StartingPitcher,
		eTerms_MiddleRelief,
		eTerms_Closer,
		
		// 카운트
		eTerms_0Out,
		eTerms_1Out,
		eTerms_2Out,
		eTerms_NoCount,
		eTerms_2Strike,
		eTerms_3Ball,
		eTerms_FullCount,
		
		// 전 타석 결과
		eTerms_PAInStrikeOut,
		eTerms_PAInHBB,
		eTerms_PAInHit,
		eTerms_PAIn2BaseHit,
		eTerms_PAIn3BaseHit, 
		eTerms_PAInHomeRun, 
		eTerms_Before3PAOut,
		eTerms_Before3PAHit,

		// 이전 타석 타격기록 (Before3PAHit 뛰면서 분류)
		eTerms_NoRecord,

		// 이전 타석 타격 분류
		eTerms_VsRightPitcher,
		eTerms_VsLeftPitcher,

		// 3연속 이닝 삼진 
		eTerms_BeforePAPSO,
		eTerms_SOUpCountCheck,
		
		// 3연속 이닝 (PAP) 볼넷/사사구 
		eTerms_BeforePABB_PHBB,
		eTerms_BB_HBPDownCountCheck,

		// 3연속 이닝 (PAP) 안타 
		eTerms_BeforePAPHit, // 안타
		eTerms_HitDownCountCheck,
		
		// 3연속 이닝 (PAP) 홈런
		eTerms_BeforePAPHomeRun,
		eTerms_HomeRunDownCountCheck,
		
		// 피칭 연속 카운트
		eTerms_PitchingUPCountCheck,
		
		// vs TEAM : 타자
		eTerms_VsRightBatter,
		eTerms_VsLeftBatter,
		eTerms_VsSubBatter,
		eTerms_BattingOrderNumberCheck,
		
		// vs TEAM : 투수
		eTerms_VsBattingOrderNumberCheck,
		
		eTerms_BeforePAHit,
		eTerms_BeforePAHomeRun,
		eTerms_BeforeBatterHit,
		eTerms_BeforeBatterHomeRun,
		eTerms_BaseRunner,  //오더 베이스 러너
		

		eTerms_DefensePosSame,
		eTerms_InningStartBatter,
		eTerms_InGameSubBatter, 
		eTerms_FirstER,

		eTerms_InPennantRace,
		eTerms_InPostSeason,

		eTerms_VsPitcherYearCheck,
		eTerms_VsTeamCheck, //나의 팀?

		eTerms_UseTeamDeckCheck, //덱 정보와 내 팀이 동일한지?
		eTerms_UseTeamStaffCheck, //덱 정보와 내 팀이 동일한지?

		eMax,
};

/// <summary>
/// Keys count from 0 and Max equals the number of keys (6).
/// </summary>
public enum StaffDefine
{
	Inven_DefaultVolume = 0,
		Staff_Skill_Must_Active,
		Staff_GradeUp_Max,          //스카우팅 구단별 3팀까지 선택
		Staff_Skill_Max_Count,          // 강화 가능한 스킬도 함께 적용
		Staff_AddExpupPrecent,
		Staff_TrainingOnOff,
		Max,
}
/// <summary>
/// 스태프/스카우터 분류타입
/// </summary>
public enum StaffFilterType
{
	None = 0,
		Year,			/// 연도                 
		Team,			/// 팀
		Position,		/// 포지션                             
		Kind,			/// 분류
}
/// <summary>
/// 스태프 종류
/// </summary>
public enum StaffKindType
{
	None = 0,
	JUNIOR = 1,
	SENIOR = 2,
	CLASSIC = 3,
	NATIONAL = 4,
	ORIGINALCLASSIC = 5,
	INTERNATIONAL = 6,
	ULTIMATE = 7,
}
/// <summary>
/// 스태프 포지션
/// </summary>
public enum StaffPosition
{
	None = 0,
	Manager = 1,
	Pitcher = 2,
	Batter = 3,
	Head = 4, 
}
/// <summary>
/// 스태프 스킬 버프, 디버프 타입
/// </summary>
public enum StaffSkillBuffType
{
	Buff = 1,
	Debuff,
	Both
}
/// <summary>
/// 스태프 스킬 발현 시점
/// </summary>
public enum StaffSkiilApplyCase
{
	None = 0,
	Inning,
	Batting,
	Ball,
	
}
/// <summary>
/// 스태프 스킬 효과 타입
/// </summary>
public enum StaffSkillEffectType
{
	//버프 디버프
	Ignore_MyTeamDebuff = 1,
	Ignore_OPTeamBuff,
	Ignore_PlayerSkill,
	Condition,

	//피쳐 
	PitcherStanimaValue,
	PitcherStanimaRate,
	PitcherChange,

	//스탯
	C_AllStat,
	P_AllStat,
	B_AllStat,
	//P
	P_Control,
	P_Move,
	P_Power,
	P_Speed,
	P_Spirits,
	P_Recovery,
	//B
	B_LContact,
	B_RContact,
	B_Contact,
	B_Power,
	B_Eye,
	B_Speed,
	B_Defense,
	B_Throw,

}
/// <summary>
/// 스태프 스킬 선수 대상
/// </summary>
public enum StaffSkillPlayerPos
{
	None = 0,
	All,
	Pitcher,
	Batter,
}
/// <summary>
/// 스태프 스킬 게임 모드 적용
/// </summary>
public enum StaffSkillGameMode
{
	None = 1,
	Action,
	Simul	
}
