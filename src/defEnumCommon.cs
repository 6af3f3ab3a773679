/// <summary>
/// None means no hold. Hold1B through Hold3B map in order to bases 1 to 3, and TOTAL counts all
/// four values.
/// </summary>
public enum E_PITCHER_HOLD
{
	None = 0,	
	Hold1B,		  // LookHoldChk(), CheckWasted()
	Hold2B,
	Hold3B,

	TOTAL,
}
public enum E_PITCHER_SITUATION
{
	None = 0,		// nothing
	Admission,		// 등판
	Change,			// 교체 등판
	SO,				// SO 조각
	Win,			// 승리 투수
	Tire,			// 피곤...
	HR,	
	WALKOFF_WIN,	// 끝내기승
	WALKOFF_DRAW,

	TOTAL,
}
/// <summary>
/// None marks a non-SO state. Values 1 to 7 name the strikeout variants for the current batter.
/// </summary>
public enum E_PITCHER_SO_TYPE
{
	None = 0,		//	조각이 아님.
	SO1,			//	현재 타자	SO1
	SO2,			//	현재 타자	SO2
	SOC1,			//	현재 타자	SOC1
	SOC2,			//	현재 타자	SOC2
	SOC3,			//	현재 타자	SOC3
	SOC4,			//	현재 타자	SOC4
	SOC5,			//	현재 타자	SOC5
}
/// <summary>
/// ePP_P is 1 and ePP_RF is 9, so ePP_DEF_MAX (9) equals the last fielder. Keep the nine fielders
/// in order right after ePP_NONE for this to hold.
/// </summary>
public enum E_PLAYER_POSITION
{
    ePP_NONE = 0,

   // 수비.

   ePP_P,
   ePP_C,
   ePP_1B,
   ePP_2B,
   ePP_3B,
   ePP_SS,
   ePP_LF,   
   ePP_CF,
   ePP_RF,

   ePP_DEF_MAX = 9,

   // 공격
   ePP_BATTER,
		
   ePP_RUNNER_1B,
   ePP_RUNNER_2B,
   ePP_RUNNER_3B,

   // 심판
   ePP_JUDGE_H,
   ePP_JUDGE_1B,
   ePP_JUDGE_2B,
   ePP_JUDGE_3B,

   // 코치
   ePP_COACH_1B,
   ePP_COACH_3B,
	
   // 주자 갯수	
   ePP_RUNNER_TOTAL,
   TOTAL,
}
/// <summary>
/// Run, return and on-base states follow the base order 1B, 2B, 3B, so adding one base step reaches
/// the next state in each block, except for the home entries.
/// </summary>
public enum E_RUN_STATE
{
	None = 0,
	RunTo1B,
	RunTo2B,
	RunTo3B,
	RunToH,
	Return1B,
	Return2B,
	Return3B,
	OnBase1B,
	OnBase2B,
	OnBase3B,
	OnBatterBox,	// 타자 초기 상황
	OnBaseH,		//이닝 종료시 초기화 상황
	TOTAL,
}
public enum E_RUNNER_RUN
{
	None		= 0,
	RunFast		= 1,
	RunSlow		= 2,

	TOTAL,
}
/// <summary>
/// Values start at 1, so index 0 matches no sound. Numbered variants such as CallStrike_2 are
/// appended late in the list, not placed next to their base call. Max is one past the last sound.
/// </summary>
public enum EffectSoundType
{
    CallBall = 1,
    CallBall2,
    CallBall3,
    CallBaseOnBalls,
    CallFair,
    CallFoul,
    CallHitByPitch,
    CallHomeRun,
    CallOut,
    CallHomeOut,
    CallSafe,
    CallHomeSafe,
    CallStrike,
    CallStrike2,
    CallStrikeOut,
    CallTime,
    CatcherCatch,
    DefenseCatch,
    CatchMiss,
    Hit1,
    Hit2,
    Hit3,
    Bunt,
    FenceHit,
    HitMiss1,
    Score,
    CrowdCheerHit_Home,
    CrowdCheerHomerun_Home,
    CrowdIdle,
    CrowdIdleFullcount,
    CrowdJeer_Home,
    DefenseThrow,
    RunnerSliding,
    DefenderSliding,
    PitchBall,
    HitByPitch,
    HitBump,
    BallAppear,
    BurningCrowd,
    CrowdCheerHit_Away,
    CrowdCheerHomerun_Away,
    CrowdJeer_Away,
    Call_InFieldFly,
    Call_IBB,
    CallBall_2,
    CallBaseOnBalls_2,
    CallBaseOnBalls_3,
    CallBaseOnBalls_4,
    CallFair_2,
    CallFair_3,
    CallFair_4,
    CallFair_5,
    CallFair_6,
    CallFair_7,
    CallFair_8,
    CallHitByPitch_2,
    CallHitByPitch_3,
    CallHitByPitch_4,
    CallHomeRun_2,
    CallHomeRun_3,
    CallHomeRun_4,
    Call_InFieldFly_2,
    Call_InFieldFly_3,
    Call_IBB_2,
    Call_IBB_3,
    Call_IBB_4,
    CallOut_2,
    CallHomeOut_2,
    CallSafe_2,
    CallSafe_3,
    CallSafe_4,
    CallSafe_5,
    CallSafe_6,
    CallSafe_7,
    CallSafe_8,
    CallHomeSafe_2,
    CallHomeSafe_3,
    CallHomeSafe_4,
    CallHomeSafe_5,
    CallStrike_2,
    CallStrike_3,
    CallStrike_4,
    CallStrike_5,
    CallStrike_6,
    CallStrike_7,
    CallStrike_8,
    CallStrike_9,
    CallStrike_10,
    CallStrike_11,
    CallStrike2_2,
    CallStrike2_3,
    CallStrike2_4,
    CallStrike2_5,
    CallStrike2_6,
    CallStrike2_7,
    CallStrikeOut_2,
    CallStrikeOut_3,
    CallStrikeOut_4,
    CrowdCheer1,
    CrowdIdle1,

    Max,
};
/// <summary>
/// Starts at 0 with Max as the count, so it suits indexing an array of effect prefabs.
/// </summary>
public enum EffectType
{
    PitchPowderL = 0,
    PitchPowderR,
    HitLow,
    HitNormal,
    HitCritical,
    HitCritical_UI,
    HomeRun,
    Flash,
    CollisionTarget,

    ThrowPerfect_L, ThrowPerfect_R,
    Max,
};
/// <summary>
/// Slot ranges are fixed: batter gear starts at 11 and runs to 19, and pitcher gear starts at 21
/// and runs to 26. Max follows the pitcher gear at 27, so it is not a slot count.
/// </summary>
public enum EquipType
{
    None = 0,
    Uniform = 1,

    // 타자
    Bat = 11,
    BatterGlove,
    ElbowGuard,
    AnkleGuard,
    BatterGoggles,
    BatterDefGlove,
    BatterSpikes,
    BatterNecklace,
    BatterGuard,

    // 투수
    PitcherGoggles = 21,
    PitcherGlove,
    PitcherSpikes,
    PitcherNecklace,
    PitcherRosinbag,
    PitcherBubblegum,

    Max,
};
/// <summary>
/// Covers one entry per system plus Max as the count, for per-system frame timing.
/// </summary>
enum FPS_Type
{
    UI = 0,
    BallManager,
    GameCamera,
    StadiumManager,
    PlayerManager,
    DefenseAIManager,
    GameState,

    Max,
};
/// <summary>
/// Max is pinned to 143, so its value no longer follows the members before it. If the list is
/// changed, Max has to be checked against the real count of keys by hand.
/// </summary>
public enum GameConfigType
{
    ContactBoxMax = 0,
    ContactBoxMin,

    ContactBoxExtMax,
    ContactBoxExtMin,
    ThrowDistance,
    StrikeZoneWidth,
    StrikeZoneHeight,
    StrikeZonePosY,
    StrikeZoneBeginPerone, //It is same that -> 30% border line
    StrikeZoneEndPerone,

    StealStartTimeMax,
    StealStartTimeMin,
    StealStartTimeMaxAI,
    StealStartTimeMinAI,

    /// <summary>
    /// The condition effect keys step in 5 percent units from +10% at best to -10% at worst.
    /// </summary>
    ConditionEffectBest, // 10%
    ConditionEffectGood, // 5%
    ConditionEffectNormal, // 0%
    ConditionEffectBad,  // -5%
    ConditionEffectWorst,  // -10%

    /// <summary>
    /// The stamina effect keys split a 0 to 10 scale into the bands noted on each key.
    /// </summary>
    StaminaEffect1st, // 0~3
    StaminaEffect2nd, // 4~6
    StaminaEffect3rd, // 7~8
    StaminaEffect4th, // 9
    StaminaEffect5th, // 10

    CatcherMotionZone_Width,
    CatcherMotionZone_Height,
    CatcherMotionZone_PosY,

    LeftBuntLFoulDegree,
    LeftBuntRFoulDegree,
    LeftBuntLLineDegree,
    LeftBuntRLineDegree,
    LeftBuntLInfieldDegree,
    LeftBuntRInfieldDegree,
    RightBuntRFoulDegree,
    RightBuntLFoulDegree,
    RightBuntRLineDegree,
    RightBuntLLineDegree,
    RightBuntRInfieldDegree,
    RightBuntLInfieldDegree,

    BuntFoulDegreeRatioMax,
    BuntFoulDegreeRatioMin,
    BuntLineDegreeRatioMax,
    BuntLineDegreeRatioMin,

    BuntZone_Height_Degree_HI,
    BuntZone_Height_Degree_LO,
    BuntZone_Height_Degree_OFFSET,
    Bunt_Power_Max,
    Bunt_Power_Min,

    StatCompareMin,
    StatCompareMax,
    StatCompareOffsetMin,
    StatCompareOffsetMax,

    StrikeZoneDistance1,
    StrikeZoneDistance2,
    StrikeZoneDistance3,
    StrikeZoneDistance4,

    PenaltyPower1,
    PenaltyPower2,
    PenaltyPower3,
    PenaltyPower4,
    PenaltyPower5,

    Pitching_Control_Best,
    Pitching_Control_Power,
    Pitching_Control_Normal,
    Pitching_Control_Fail,

    PenaltyPowerConstMove,
    
    #region Batter_Hit.cs
    Hit_Positon_LH_Degree_Max,
    Hit_Positon_LH_Degree_Mid,
    Hit_Positon_LH_Degree_Min,

    Hit_Positon_LR_Degree_Min,
    Hit_Positon_LR_Degree_Mid,
    Hit_Positon_LR_Degree_Max,

    Hit_Timing_Degree_Fast_Max,
    Hit_Timing_Degree_Slow_Max,
    Hit_Manual_Contect_Degree_LR_Max,
    Hit_Manual_Contect_Degree_LR_Min,
    Hit_Manual_Contect_Degree_LH_Max,
    Hit_Manual_Contect_Degree_LH_Min,

    Hit_Zone_Contect_Degree_LR_Max,
    Hit_Zone_Contect_Degree_LR_Min,
    Hit_Zone_Contect_Degree_H_Min,
    Hit_Zone_Contect_Degree_H_Max,
    Hit_Zone_Contect_Degree_L_Min,
    Hit_Zone_Contect_Degree_L_Max,
    Hit_Zone_Contect_Degree_Ran_H,
    Hit_Zone_Contect_Degree_Ran_L,

    Hit_Zone_BattingEye_Degree_LH_Max,
    Hit_Zone_BattingEye_Degree_LH_Min,
    Hit_Zone_BattingEye_Degree_LH_Correct,
    
    Hit_Batter_Power_Outskirt,
	Hit_Batter_Power_Center,
	Hit_Batter_Power_Base,

	Hit_Manual_Contect_Variable,
	Hit_Manual_Power_Variable,

	Hit_Zone_Contect_Variable,
	Hit_Zone_Power_Variable,
	Hit_Timing_Power_Variable,

    Hit_Pitcher_Speed_Max,
    Hit_Pitcher_Speed_Min,
    Hit_Pitcher_Power_Variable1,
    Hit_Pitcher_Power_Variable2,
    Hit_Pitcher_Power_Variable3,

    Ball_Penalty_Decreas_Eye_Max,
    Ball_Penalty_Decreas_Eye_Min,

    Hit_Zone_Minus_Power_LH_Degree_Max,
    Hit_Zone_Minus_Power_LH_Degree_Min,
    Hit_Zone_Minus_Power_LH_Modify_Max,
    Hit_Zone_Minus_Power_LH_Modify_Min,
    Hit_Zone_Minus_Power_LH_Per_Power_Max,
    Hit_Zone_Minus_Power_LH_Per_Power_Min,

    Hit_Manual_Power_LH_Degree_Max,
    Hit_Manual_Power_LH_Degree_Min,
    Hit_Manual_Power_LH_Modify_Max,
    Hit_Manual_Power_LH_Modify_Min,

    Hit_Zone_Plus_Power_LH_Degree_Max,
    Hit_Zone_Plus_Power_LH_Degree_Min,
    Hit_Zone_Plus_Power_LH_Modify_Max,
    Hit_Zone_Plus_Power_LH_Modify_Min,
    Hit_Zone_Plus_Power_LH_Per_Contact_Max,
    Hit_Zone_Plus_Power_LH_Per_Contact_Min,

    Hit_Manual_Plus_Power_LH_Degree_Max,
    Hit_Manual_Plus_Power_LH_Degree_Min,
    Hit_Manual_Plus_Power_LH_Modify_Max,
    Hit_Manual_Plus_Power_LH_Modify_Min,
    
    Hit_Foul_Backnet_Default_Angle,
    Hit_Foul_Backnet_Protage_Contact_Max,
    Hit_Foul_Backnet_Protage_Contact_Min,
    Hit_Foul_Backnet_Plus_Angle_Max,
    Hit_Foul_Backnet_Plus_Angle_Min,

    HitBlendDeadZone_X,
    HitBlendDeadZone_Y,

    #endregion

    STEAL_STARTTIME_WORST_MAX,
    STEAL_STARTTIME_WORST_MIN,
    STEAL_STARTTIME_BEST_MAX,
    STEAL_STARTTIME_BEST_MIN,
    STEAL_STARTTIME_WORST_MAX_AI,
    STEAL_STARTTIME_WORST_MIN_AI,
    STEAL_STARTTIME_BEST_MAX_AI,
    STEAL_STARTTIME_BEST_MIN_AI,

    S_ZONE_BATTING_EYE_MIN,
    S_ZONE_BATTING_EYE_MAX,
    S_ZONE_BATTING_EYE_MIN_START,
    S_ZONE_BATTING_EYE_MAX_START,

    /// <summary>
    /// With implicit numbering from 0, S_ZONE_BATTING_EYE_MAX_START lands below 143. Max being
    /// pinned means a table sized by Max can hold more entries than there are keys.
    /// </summary>
    Max = 143,
};
/// <summary>
/// GameConfigLevel and GameRuleLevel hold five levels each, while GlobalConstLevel adds CakeWalk.
/// Their Max values therefore differ: 5 here against 6 there.
/// </summary>
public enum GameConfigLevel
{
    VeryEasy,
    Easy,
    Normal,
    Hard,
    VeryHard,

    Max,
};
public enum GameMenuButtonType
{
    Time,
    Simulation,
    Manual,
    View,
    ChangeCam,
    ChangePlayer,
    LineupView,
    ModeChange,
    StaffSkill0,
    StaffSkill1,
	Exit,
	PitchZone,

	Max,
};
/// <summary>
/// Order sets the values 0 to 9, so persisted or networked mode numbers depend on this order.
/// </summary>
public enum GameMenuType
{
    SinglePlay, // player / player
    SingleView, // player / view
    SingleAI,   // player / computer
    NetPlay,    // mine / other
    NetView,    // other / other
    NetAI,      // mine / AI; 불가능하다, PVP로 통합
    TurnVersus, // mine / other ; 순차플레이 (turn_id)    
	HRMode,		// Homerun derby mode
	Tutorial,	// Tutorial.
	Watch,		// season

	Max,
};
/// <summary>
/// The explicit values must match the Unity layer slots with the same numbers. InvCollision and
/// VisCollision fall to 12 and 13 by counting on.
/// </summary>
public enum GameObjectLayer
{
    Default = 0,
    TransparentFX = 1,
    IgnoreRaycast = 2,
    Layer3 = 3,
    Water = 4,
    Layer5 = 5,
    Layer6 = 6,
    Layer7 = 7,
    _3D = 8,
    UI = 9,
    Floor = 10,
    Shadow = 11,
    InvCollision,
    VisCollision,
    UI_Main = 14,
    UI_3D = 15,
};
/// <summary>
/// Max is pinned to 40, well below the number of rule keys listed. Any array sized by Max would be
/// too short for the later keys.
/// </summary>
public enum GameRuleData
{
    HoldStaminaMinus, // 바운스포스를 얻는 상황(SituationMgr.cs::HoldGiveToPitcher)

    // 스태미나 경고 관련
    StaminaWarning,       // 스태미나 경고 발생 기준 점(발생 팝업창)
    /// <summary>
    /// A warning fires for each further 10 units past the StaminaWarning point. For example, with a
    /// point of 50, warnings come at 40, 30 and so on, if stamina counts down.
    /// </summary>
    StaminaWarningSection, // 위 기준 점으로부터 10단위로 따져서 경과되면 경고(진동발생)

    // 버튼 딜레이 타임 관련
    ButtonDisableTime,   // 4. 버튼방어(공격/기능) 딜레이 타임

    PickOffLimitCount, // 룰(77) -> 하루 최대 견제사 횟수 제한(변수)

    // 피로타입 변경을 위한 스태미나 기준치
    ChangePitcherStamina, // 스태미나가 30% 미만이 될 경우 피로타입1 발동

    // 게이지 약점 수치값
    Normal_Control_Miss,
        
    PowerPitching_Miss,
    PowerPitching_Miss_Min,
    FailPitching_Miss,

    Gauge_Charging_Speed,
    Normal_Piching_Power_Min,
    Normal_Piching_Power_Max,
    Max_Piching_Power_Min,
    Max_Piching_Power_Max,
    Power_Piching_Power_Min,
    Power_Piching_Power_Max,         
    Fail_Piching_Power_Min,
    Fail_Piching_Power_Max,
        
    Best_Gauge_Const,
    Power_Gauge_Const,

    Normal_Decrease_Con_Min,
    Normal_Decrease_Con_Max,
    Best_Decrease_Con_Min,
    Best_Decrease_Con_Max,
    
    // 파워파이징인 경우일때 약점이 발생했다면 소모되는 컨디션 3번째
    Power_Decrease_Con_Min,
    Power_Decrease_Con_Max,

    // 안타를 맞았을경우 줄어드는 컨디션
    // 최대 힛 등위(최대 92)-힛아웃-도루-견제-볼넷-몸에맞은볼-유격라인드라이브= 92개
    Fail_Decrease_Con_Min,
    Fail_Decrease_Con_Max,

    Hit_Decrease_Con,
    HR_Decrease_Con,

    // 멘탈긴장
    Mental_Tension_Const,
    Mental_Tension_Runner_Speed,

    // 풀카운트일 때 줄어드는 스태미너
    Fullcount_StaminaMinus_Protage,
        
    RECOVERY_INN_PROTAGE_MAX,
    RECOVERY_INN_PROTAGE_MIN,
    RECOVERY_INN_VARIABLE_BASIC,
    RECOVERY_INN_VARIABLE_DECREASE_CON,
    RECOVERY_INN_BASIC,
    RECOVERY_INN_LIMIT,


    Max = 40,
};
public enum GameRuleLevel
{
    VeryEasy,
    Easy,
    Normal,
    Hard,
    VeryHard,

    Max,
};

public enum GameSpeedType
{
    Versus_Speed = 0,
    Versus_Throw_Speed,
    Versus_Defense_Speed,
    AutoPlay_Speed,
    AutoPlay_Throw_Speed,
    AutoPlay_Defense_Speed,
    ManualPlay_Speed,
    ManualPlay_Throw_Speed,
    ManualPlay_Defense_Speed,

    Max
}

/// <summary>
/// Every value is numbered explicitly so that it matches the row indices of the shared config data.
/// Max follows the last entry and so equals 99.
/// </summary>
public enum GameCommonData
{
	DefaultStatMin						= 0,	///< 선수 능력치 수당 최저 값.
	DefaultStatMax						= 1,	///< 선수 능력치 수당 최대 값.

	/// <summary>
	/// The inventory keys set a default of 60 character slots, out of a total of 100.
	/// </summary>
	TeamManageInvenPlayerDefault		= 2,	///< 팀 관리 선수 인벤토리( 캐릭터 슬롯 )갯수 기본 60개
	TeamManagerInvenPlayerMax			= 3,	///< 팀 관리 선수 인벤토리( 캐릭터 슬롯 ) 갯수 총 100개

	PVPActionLimitTime					= 4,	///< PVP에서 액션의 제한시간.
	PVPSubstitueLimitCount				= 5,	///< PVP에서 타자, 투수 교체 제한 횟수.
	PVPSubstituteLimitTime				= 6,	///< PVP에서 투수 교체의 제한시간.
	PVPOptionLimitCount					= 7,	///< PVP에서 전술 옵션의 제한 횟수.
	PVPOptionLimitTime					= 8,	///< PVP에서 전술 옵션의 제한시간.
	GamePlayLimitScore					= 9,	///< 게임 승패 가능 횟수. 
	PVPForcedConversion					= 10,	///< PVP에서 강제 전향 발동조건

	DefaultUserGameMoney				= 11,	///< 유저 초기 지급 금액.
	DefaultUserCash						= 12,	///< 유저 초기 지급 캐쉬.
	DefaultUserFreeCash					= 13,	///< 유저 초기 지급 무료 캐쉬.

	DefaultUserItem1Id					= 14,	///< 유저 초기 지급 아이템 ID 1
	DefaultUserItem1Value				= 15,	///< 유저 초기 지급 아이템 갯수 1.

	DefaultUserItem2Id					= 16,	///< 유저 초기 지급 아이템 ID 2
	DefaultUserItem2Value				= 17,	///< 유저 초기 지급 아이템 갯수 2.

	DefaultUserItem3Id					= 18,	///< 유저 초기 지급 아이템 ID 3
	DefaultUserItem3Value				= 19,	///< 유저 초기 지급 아이템 갯수 3.

	FriendGiftTakeMax					= 20,	///< 친구 선물하기 받기 가능 수.
	FriendGiftGiveMax					= 21,	///< 친구 선물하기 보내기 가능 수.
	FriendAcceptMax						= 22,	///< 친구 수락 목록 최대 수
	FriendRequestMax					= 23,	///< 친구 요청 목록 최대 수
	FriendListMax						= 24,	///< 친구 목록 최대 수

	FriendTakeItemID					= 25,	///< 선물하기 받기 항목 종류
	FriendTakeItemCount					= 26,	///< 선물하기 받기 항목 갯수
	FriendGiveItemID					= 27,	///< 선물하기 보내기 항목 종류
	FriendGiveItemCount					= 28,	///< 선물하기 보내기 항목 갯수

	SimulationDefaultSpeed				= 29,	///< PVP시 기본 스피드
	SimulationSlowSpeed					= 30,	///< PVP시 슬로우 스피드
	SimulationFastSpeedCash				= 31,	///< PVP시 플레이 스피드를 2배로 할 때 소모되는 캐쉬
	
	BeginnerCareGameNumber				= 32,	///< 초보자 배려 대상 경기 수
	ForcedHitGameNumber1st				= 33,	///< 전향(강제 히트)의 경기 요구수 최소
	ForcedHitGameNumberEnd				= 34,	///< 전향(강제 히트)의 경기 요구수 최대
	ForcedOutGameNumber1st				= 35,	///< 강제 아웃의 경기 요구수 최소
	ForcedOutGameNumberEnd				= 36,	///< 강제 아웃의 경기 요구수 최대

	MarketSellingConcession				= 37,	///<	A: 스카우트 마켓 수수료 등록 최소 수치.
	PingInsecurityWarning				= 38,
	PingInsecurityLimit					= 39,	///<	C: 인터넷 회선 이상 경고까지의 시간
	PingCheck							= 40,	///<	D: 인터넷 회선 버틸 수 있는 최대 시간
	TradeOverallUpPoint					= 41,	///<	E: 매물 진행시 이전 카드 오버롤 성장치
	LongHitDistance						= 42,	///<	F: 홈런 판정이 되는 최소 거리.
	LiveCardIconYear					= 43,	///<	G: 활동중인 카드라고 표시할 최소 년차
	_3inningSaveScore					= 44,	///<	H: 서버에 저장할 3이닝 단위 스코어.

	Scout_Selling_Concession_Max		= 45,	///<	스카우트 수수료 최대값
	Scout_Selling_Concession_Min		= 46,	///<	스카우트 수수료 최소값
	Season_AutoSimulTicket_Max			= 47,	///< 시즌 자동 시뮬레이션 최대 티켓 사용 횟수
	Season_AutoQuickTicket_Max			= 48,	///< 시즌 자동 퀵 시뮬레이션 최대 티켓 사용 횟수
	PieceExchangeGold					= 49,	///< 카드 조각 -> 재화 가격
	
	ReturnUserPeriod					= 50,	///<	I: 복귀유저 기준 기간.
	NewAndReturnUserPeriod				= 51,	///<	J: 신규 & 복귀유저 지급기간
	Roulette_FreeCount					= 52,	///<	K: 하루 무료 벌림 가능 횟수

	NewAndReturn_User_Term				= 53,	///<	L: 신규/복귀 디스카운트 혜택을 따질 기간
	Auction_MacroClickTerm				= 54,	///<	경매 매크로 단속 가격 최초 기준 클릭 간격
	Auction_MacroCheckPrice				= 55,	///<	기준 클릭 간격 이하 조건을 발동시킬 경매장 최소 가격
	Auction_MacroCount					= 56,	///<	기준 클릭 간격 이하 횟수 체크
	Auction_MacroListCapacity			= 57,	///<	기준 클릭 간격 체크 횟수 리스트
	Auction_MacroExpireTime				= 58,	///<	기준 클릭 간격 이하로 클릭 간격 체크 횟수 리스트 초기화 기준 클릭 간격 기준 시간
	Auction_MacroLimitClickCount		= 59,	///<	매크로 단속을 실시할 횟수 체크
	Auction_RegistMaxCount				= 60,	///<	경매장 최대 경매 등록 수
	Auction_RecvMaxCount				= 61,	///<	경매장 최대 수령 가능 목록
	Auction_FavoriteCountMax			= 62, 	///<	관심경매 등록 최대 갯수

	GamePlay_PitchingDelayTime			= 63,	///<	플레이 화면에서 투구 후 시간을 늘리는 값
	PVP_Information_Limit_Time			= 64,	///<	제한 시간을 표현하는 숫자를 자릅니다.

	GamePlay_PitchingDelayTimeInRunner	= 65,	///<	주자있을때에는 투구 후 시간을 늘립니다.
	Season_GamePlay_MaxInning			= 66,	///< 타임캡슐 제한이닝

	HIVE_LOGIN_GIFT_ID					= 67,	///< 하이브 아이템을 주고받기 위해서 필요
	HIVE_LOGIN_GIFT_COUNT				= 68,	///< 하이브 아이템을 주고받기 위해서 필요
	eGCOM_CARDDRAFT_OVERALL				= 69,
	eGCOM_CARDDRAFT_MARKETPRICE			= 70,

	eGCOM_SEASON_Contract_ConditionUpGame = 71,	///< 시즌 계약 조건 게임수 올림 갯수

	FACEBOOK_LOGIN_GIFT_ID				= 72,	///< 페이스북 로그인 보상

	FACEBOOK_LOGIN_GIFT_COUNT			= 73,	///< 페이스북 로그인 보상

	FACEBOOK_INVITE_GIFT_ID				= 74,	///< 페이스북 초대(로그인) 보상

	FACEBOOK_INVITE_GIFT_COUNT			= 75,	///< 페이스북 초대(로그인) 보상

	FRIEND_REFRESH_TIME					= 76,	///< 친구 새로고침 시간


	HIVE_INVITE_DAY_MAX					= 77,	///< 일차별 최대.
	HIVE_INVITE_TOTAL_MAX				= 78,	///< 일차 상관 없이 최대.
	HIVE_FRIEND_ON						= 79,	///< 친구 초대, 친구선물 노출

	POPUP_CLOSE_MIN						= 80,	///< 팝업 자동 닫기 최소 시간
	POPUP_CLOSE_MAX						= 81,	///< 팝업 자동 닫기 최대 시간

	ROULETTE_ON_OFF						= 82,	///< 뽑기 활성화 마켓을 OFF

	CPI_ON_OFF							= 83,	///< CPI 팝업 활성화를 OFF

	SHOPDIRECT_ON_OFF					= 84,	///< ShopDirect 활성화를 OFF

	EQUIPEFFECT_ON_OFF					= 85,	///< EquipEffect 활성화를 OFF

	EQUIP_INVEN_MAX						= 86,	///< 유니폼 보유가능 수량

	Season_MacroCount					= 87,	///< 시즌 시뮬레이션 Auto Save를 위해, 전반적인 게임 로직은 Auction 과 동일하게 흐릅니다.
	Season_MacroListCapacity			= 88,
	Season_MacroExpireTime				= 89,
	Season_MacroLimitClickCount			= 90,

	Market_CLOSE_TIME					= 91,	///< 마켓 낙찰 마감
	Market_RESALE_TIME					= 92,	///< 마켓 낙찰 시간
	Market_NEXT_TIME					= 93,	///< 마켓 클릭 쿼리 보내기.
	MileageNotice						= 94,  ///< 마일리 유저 공지 시간 (DAYTIME)
	PlayerSearchLimitCount				= 95,  ///<	선수 검색 최대 횟수.

	// PRO-176494 보상 시스템
	DAILYGIFT_USER_ROUND                = 96,   // DailyGift: 오늘로부터 기준이 되는 요일까지 최대 연속 접속 횟수
	DAILYCONTGIFT_USER_ROUND            = 97,   // Contiuous: 오늘로부터 기준이 되는 요일까지 최대 연속 접속 횟수
	DAILYATTENDANCE_RESET               = 98,   // DailyGift & Contiuous 기준이 되는 초기화 요일

	Max
}
