public enum CameraLevel : int
{
	_00 = 0,
	_01,
	_02,

	_All = 2
}

public enum CameraActionType : int
{
	None = 0,

	// Game
	TraceTarget,
	TraceHit,
	TraceHomerun,

	Max
}

public enum CameraSlowMotionKind : int
{
	Contend_1B = 1,
	Contend_Home,
	DivingCatch,
}

public enum CameraType : int
{
	None = 0,

	BatterCameraL,				// 타자 동영상_L
	BatterCameraR,				// 타자 동영상_R
	TurnEndCamera,
	SingleAIPlayCamera,

	GameStart_Wait_01,
	GameStart_Wait_02,
	GameStart_Wait_03,

	GameStart,					// 플레이볼
	GameStart_Att,				// 플레이볼 공격
	GameStart_Def,				// 플레이볼 수비

	Pitcher_come_R,				// 투수 등장(R)
	Pitcher_come_L,				// 투수 등장(L)

	Batter_come_R,				// 타자 등장(R)
	Batter_come_L,				// 타자 등장(L)

	Pitcher_come_equip_R,		// 투수 장비(R)
	Pitcher_come_equip_L,		// 투수 장비(L)

	Batter_come_equip_R,		// 타자 장비(R)
	Batter_come_equip_L,		// 타자 장비(L)

	Batter_View_01,				// 타자 시점 1
	Batter_View_02,				// 타자 시점 2
	Batter_View_03,				// 타자 시점 3
	Pitcher_View_01,			// 투수 시점 1
	Pitcher_View_02,			// 투수 시점 2
	Pitcher_View_03,			// 투수 시점 3

	/// <summary>
	/// The number goes down as the inning bracket goes up: _01 covers innings 7 to 9 and _04 covers
	/// 1 to 2.
	/// </summary>
	ChangeInning_01,			// 공수교대(7~9)
	ChangeInning_02,			// 공수교대(5~6)
	ChangeInning_03,			// 공수교대(3~4)
	ChangeInning_04,			// 공수교대(1~2)
	ChangeInning,				// 공수교대(0)


	Foul_Att_01,				// 파울(공격)
	Foul_Att_02,
	Foul_Att_03,

	BigHomeRun_R_01,			// 여명 홈런 구장 하단 미파드 쪽
	BigHomeRun_R_02,			// 여명 홈런 구장 상단 볼파크 쪽
	BigHomeRun_R_03,			// 여명 홈런 구장 R쪽
	BigHomeRun_L_01,			// 여명 홈런 구장 상단 볼파크 쪽
	BigHomeRun_L_02,			// 여명 홈런 구장 하단 미파드 쪽
	BigHomeRun_L_03,			// 여명 홈런 구장 L쪽

	HomeRun_R,					// 홈런(rain-왼쪽)
	HomeRun_L,					// 홈런(rain-오른쪽)
	HomeRun_base1,				// 홈런 주자 ~ 1루 카메라
	HomeRun_base2,				// 홈런 주자 ~ 2루 카메라
	HomeRun_base3,				// 홈런 주자 ~ 3루 카메라
	HomeRun_Score1,				// 홈런 주자 1출루
	HomeRun_Score2,				// 홈런 주자 2출루
	HomeRun_Score3,				// 홈런 주자 3출루
	HomeRun_Score4,				// 홈런 주자 4출루
	HomeRun_Out_Batter,			// 홈런 타자 아웃
	HomeRun_Out_Pitcher,		// 홈런 투수 아웃
	HomeRun_P,					// 홈런(투수)

	/// <summary>
	/// This is a holding shot while a home-run runner waits, not a shot meant to be watched.
	/// </summary>
	TraceWait,					// 홈런 출루 대기 용(보지마)
	TraceCamera_01,				// 진행 추적 카메라(필드 공)
	TraceCamera_02,
	TraceCamera_03,
	TraceCamera_04,
	TraceCamera_05,
	Contend_base1,				// 필드 추적 카메라(1루 보살)
	Contend_home,				// 필드 추적 카메라(홈 보살)
	TraceOverrunCamera_Base1,	// 추격 주루~1루
	TraceOverrunCamera_Home,	// 추격 주루~홈
	HitbyPitch,					// 사구

	BaseonBall,					// 볼넷
	Check_base1,				// 도루체크(1루)
	Check_base2_Att,			// 도루체크(2루)(공)
	Check_base2_Def,			// 도루체크(2루)(수)
	Check_base3,				// 도루체크(3루)
	Steal_Att_02,				// 도루(병살상황 혹은 러너 주도같은거)
	Steal_Att_03,
	Steal_Def_02,
	Steal_Def_03,

	GameEnd_Draw_R,				// 게임 종료(무승부) (R팀 마지막 공격에서 점수가 나지 않은 무승부)
	GameEnd_Draw_L,				// 게임 종료(무승부) (L팀 마지막 공격에서 점수가 나지 않은 무승부)
	GameEnd_Win_Normal,			// 게임 종료(승리 - 고정 카메라 (첫 승리인 경우 끝난 후)
	GameEnd_Win_Normal_L,		// 게임 종료(승리 - L  팀 승리( OT 조건에 의한 승리)
	GameEnd_Win_Normal_R,		// 게임 종료(승리 - R 팀 승리( OT 조건에 의한 승리)
	GameEnd_Win_Important,		// 게임 종료(승리 경우 (현재 경기장별 연출 비슷한데 관중만 조금씩 다름)
	GameEnd,					// 게임 종료(승리 - 고정 카메라)

	B_Looking_SO_R,				// 스트라이크 아웃 타자 시점(낫 스윙)R
	B_Looking_SO_L,				// 스트라이크 아웃 타자 시점(낫 스윙)L
	B_Swing_SO_R,				// 스트라이크 아웃 타자 시점(스윙)R
	B_Swing_SO_L,				// 스트라이크 아웃 타자 시점(스윙)L
	P_SO_R,						// 스트라이크 아웃 투수 시점(R팀 공격)
	P_SO_L,						// 스트라이크 아웃 투수 시점(L팀 공격)
	P_SO_Change_R,				// 스트라이크 아웃 후 공수교대 관중시점(R팀 공격)
	P_SO_Change_L,				// 스트라이크 아웃 후 공수교대 관중시점(L팀 공격)
	P_warning,					// 스트라이크 선풍기

	Batter_score_01,			// 타자 출루(1, 2루 출루)
	Batter_score_02,			// 타자 출루(3루 출루)
	Batter_score_03,			// 타자 출루(홈 플레이트 도착)
	Change_Pitcher_R,			// 투수 교체 R팀
	Change_Pitcher_L,			// 투수 교체 L팀
	Change_Defence,				// 수비 교체
	Change_Batter,				// 타자 교체
	Change_Runner,				// 주자 교체
	BehindCatch_Catcher,		// 뒤로빠지는 연출(뒤로 빠지는 공 캐칭)
	IntentionalWalk,			// 고의 4구

	AutoPlayCamera_01,			// 자동플레이 카메라 연출 시작 부분
	AutoPlayCamera_02,
	AutoPlayCamera_03,
	AutoPlayCamera_04,
	AutoPlayCamera_05,
	AutoPlayCamera_06,
	AutoPlayCamera_07,
	AutoPlayCamera_08,
	AutoPlayCamera_09,
	AutoPlayCamera_10,
	AutoPlayCamera_End,			// 자동플레이 카메라 연출 끝 부분

	Observer_Mode_01,			// 경기 관전 연출 시작 부분
	Observer_Mode_02,
	Observer_Mode_03,
	Observer_Mode_04,
	Observer_Mode_05,
	Observer_Mode_06,
	Observer_Mode_07,
	Observer_Mode_08,
	Observer_Mode_09,
	Observer_Mode_10,
	Observer_Mode,

	GameEnd_Good_Bye_Hit_Runer,			// 겜 끝나고 굳바이 연출(안타) / (다시 뛰는 연출 코드)
	GameEnd_Good_Bye_Hit_Ceremony,		// 겜 끝나고 굳바이 연출(안타) / (세레머니)
	GameEnd_Good_Bye_homerun_Runer,		// 겜 끝나고 굳바이 연출(홈런) / (다시 뛰는 연출 코드)
	GameEnd_Good_Bye_homerun_Ceremony,	// 겜 끝나고 굳바이 연출(홈런) / (세레머니)

	/// <summary>
	/// Nine pitcher entrance shots per side, chosen from a range, so the _01 to _09 blocks must
	/// stay next to each other.
	/// </summary>
	Pitcher_come_R_01,			// 투수 등장 모션(selecting)_R
	Pitcher_come_R_02,
	Pitcher_come_R_03,
	Pitcher_come_R_04,
	Pitcher_come_R_05,
	Pitcher_come_R_06,
	Pitcher_come_R_07,
	Pitcher_come_R_08,
	Pitcher_come_R_09,

	Pitcher_come_L_01,			// 투수 등장 모션(selecting)_L
	Pitcher_come_L_02,
	Pitcher_come_L_03,
	Pitcher_come_L_04,
	Pitcher_come_L_05,
	Pitcher_come_L_06,
	Pitcher_come_L_07,
	Pitcher_come_L_08,
	Pitcher_come_L_09,

	/// <summary>
	/// Fifteen batter entrance shots per side, and D2 and D3 come from the R set.
	/// </summary>
	Batter_come_R_01,			// 타자 등장 모션(selecting의 D2, D3는 R에서)_R
	Batter_come_R_02,
	Batter_come_R_03,
	Batter_come_R_04,
	Batter_come_R_05,
	Batter_come_R_06,
	Batter_come_R_07,
	Batter_come_R_08,
	Batter_come_R_09,
	Batter_come_R_10,
	Batter_come_R_11,
	Batter_come_R_12,
	Batter_come_R_13,
	Batter_come_R_14,
	Batter_come_R_15,

	Batter_come_L_01,			// 타자 등장 모션(selecting의 D2, D3는 R에서)_L
	Batter_come_L_02,
	Batter_come_L_03,
	Batter_come_L_04,
	Batter_come_L_05,
	Batter_come_L_06,
	Batter_come_L_07,
	Batter_come_L_08,
	Batter_come_L_09,
	Batter_come_L_10,
	Batter_come_L_11,
	Batter_come_L_12,
	Batter_come_L_13,
	Batter_come_L_14,
	Batter_come_L_15,

	Routine_Pitcher,
	Routine_Batter,

	GameEnd_Good_Bye_Ceremony, GameEnd_Good_Bye_hit_Ceremony, GameEnd_Good_Bye_L_win_Ceremony, GameEnd_Good_Bye_R_win_Ceremony, GameEnd_Good_Bye_L_darw_Ceremony, GameEnd_Good_Bye_R_darw_Ceremony,
	Max
}
