using UnityEngine;
using System;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////
//////////// 선수 상태
public enum PlayerResourceType
{
	Mesh,
	Material,
	Texture,
}

/// <summary>
/// TOTAL equals the count of real members (6) and can size arrays indexed by this enum.
/// </summary>
public enum PlayerPitcherHand
{
	R_Over,
	R_Side,
	R_Under,
	L_Over,
	L_Side,
	L_Under,

	TOTAL
}

public enum PlayerHand
{
	RTRH,
	RTLH,
	LTRH,
	LTLH,
	RTBH,
	LTBH,

	TOTAL
}

public delegate void SetPosDelegate(Vector3 pos);

/// <summary>
/// Each Max member here equals the number of stats before it, so it can size per-stat arrays; new
/// stats go before Max.
/// </summary>
public enum PlayerStatPitcher
{
	Stamina = 0,
	Spirits,
	Recovery,

	Max,
}

public enum PlayerStatPitcherPitch
{
	Control = 0,
	Movement,
	Power,
	Speed,

	Max,
}

public enum PlayerStatBatter
{
	LContact = 0,
	RContact,
	Power,
	BattingEye,
	Speed,
	Defense,
	Throw,

	Max,
}

/// <summary>
/// Plain numeric limits kept as enum values; read them through an int cast.
/// </summary>
public enum PlayerConst
{
	RecharterWarning					= 5,
	RecharterMax						= 30,
	EnchantMax							= 10,
	OverallMax							= 150,
	
}

/// <summary>
/// 기록 타입
/// </summary>
public enum RecordType
{
	Batter,
	Pitcher,
	Streak,

	/// <summary>
	/// 최종 기록은 Batter/Pitcher중 필드에 맞는 스탯
	/// </summary>
	Real,

	/// <summary>
	/// 타자 통합 기록
	/// </summary>
	Total,

	Max,
}


/// <summary>
/// 수치타입 MAX
/// </summary>
public enum RecordCount
{
	Max										= 18,
}

/// <summary>
/// 기록 타입
/// </summary>
public enum PlayerBaseRecord
{
	AB										= 0,
	AVG										= 1,
	HIT										= 2,
	RBI										= 3,
	HOMERUN									= 4,
	SB										= 5,
	
	/// <summary> 볼넷개수 </summary>
	Balls									= 6,
	Runs									= 7,

	OBP										= 8,
	SLG										= 9,
	
	ERA										= 10,
	OUT								= 11,

	WIN										= 12,
	LOSE									= 13,
	SAVE									= 14,
	SO										= 15,
	HOLD									= 16,

	P_Balls									= 17, //볼넷 넣은거
	WHIP									= 18, //안타, 탈삼진 적립 

	Max,
}

/// <summary>
/// Explicit values 0 to 13 put pitcher stats first and batter stats after, so Max is 14.
/// </summary>
public enum PlayerAddStat
{
	P_Stamina								= 0,
	P_Recovery								= 1,
	P_Spirits								= 2,
	P_Control								= 3,
	P_Speed									= 4,
	P_Movement								= 5,
	P_Power									= 6,
	B_LContact								= 7,
	B_RContact								= 8,
	B_Power									= 9,
	B_Throw									= 10,
	B_Speed									= 11,
	B_Defense								= 12,
	B_Eye									= 13,

	Max,
}

/// <summary>
/// 스태프 능력 선수 부가 스탯
/// </summary>
public enum PositionPenaltyType
{
	PositionStat							= 0,
	Condition_Penalty							,
	Lcontact_Penalty							,
	Rcontact_Penalty							,
	Power_Penalty								,
	Eye_Penalty									,
	Speed_Penalty								,
	Throw_Penalty								,
	Max											,
}


//////////// 선수 포지션

/// <summary>
/// 선수 포지션
/// </summary>
public enum PlayerPosition
{
	None = -1,
	DH,
	P,
	C,
	FB,
	SB,
	TB,
	SS,
	LF,
	CF,
	RF,
	SP,
	RP,
	CP,

	/// <summary>
	/// 꼭 마지막 요소에 위치해야 합니다.
	/// </summary>
	Reserve,
	Max,
}

//////////// 선수연출관련
public enum PlayerEquipParts
{
	head = 0,
	face = 1,
	glass = 2,
	body = 3,
	pants = 4,

	/// <summary>
	/// This slot keeps its number so later parts keep theirs.
	/// </summary>
	UnUsed = 5,
	//미사용:003|002.007|001

	handL = 6,
	handR = 7,
	batL = 8,
	batR = 9,
	armBandL = 10,
	armBandR = 11,
	elbowGuardL = 12,
	elbowGuardR = 13,
	footGuardL = 14,
	footGuardR = 15,
	spike = 16,
	C_body = 17,
	C_footGuard = 18,
	//미사용:003|002.007|002

	armL = 19,
	armR = 20,

	underShirtHalf = 21,
	beard = 22,
	hair = 23,
	neckless = 24,

	total,
}

/// <summary>
/// 바지 타입
/// </summary>
public enum PantsType
{
	normal = 0,
	footGuard,
}

/// <summary>
/// 투수 장비 타입
/// </summary>
public enum PitcherEquipType
{
	goggle = 0,
	bubbleGum,
	necklace,
	glove,
	rosinbag,
	spike,

	max,
}

//***************** Parts Define
public enum PartsType
{
	Common,
	Atk,
	Def,
	Catcher,
	total,
};

//***************** Packages Define
public enum PackageType
{
	Money = 0,
	Package,
	Random,
}



/// <summary>
/// 구종 데이터 - 선수 등급
/// </summary>
public enum PitchType
{
	Pitch1,
	Pitch2,
	Pitch3,
	Pitch4,
	Pitch5,
	Pitch6,
	Pitch7,
	Pitch8,

	Max,
}

/// <summary>
/// 구질 데이터 - 구질 속성은 별도
/// </summary>
public enum PitchCourse
{
	LeftUp,
	Up,
	RightUp,
	Left,
	Center,
	Right,
	LeftDown,
	Down,
	RightDown,
	
	Max,
}

/// <summary>
/// 구질 속성
/// </summary>
public enum QuickType
{
	Main										= 0,
	Sub											= 1,

	Quick										= 2,
	
	Denomi,
	Max,
}


public enum PitcherType
{
	SP1ST,
	SP2ND,
	SP3RD,
	SP4TH,
	SP5TH,
	RP1ST,
	RP2ND,
	RP3RD,
	RP4TH,
	RP5TH,
	CP,
}

//////////// 효과 관련
/// <summary>
/// 스테디움 배경 타입 카운트
/// </summary>
public enum StadiumDayNightState
{
	Day = 0,
	Sunset, 
	Night,

	total,
}

/// <summary>
/// 스타디움 패치 리소스 타입
/// </summary>
public enum StadiumMaterialType
{
	none,
	skybox,
	common,
	stadiumOnly
}

/// <summary>
/// Explicit numbers are kept stable; 10 is reserved, so new reach types take numbers from 21
/// upward.
/// </summary>
public enum ReachType
{
	none									= 0,            //도달 없음
	finish_safe								= 1,            //안전출전(1루)
	finish_out								= 2,            //아웃
	overrun_return1							= 3,            //오버런->리턴
	overrun_return2							= 4,            //오버런성->리턴 "Base기준 검날리기"
	sld_head_first							= 5,            //헤드퍼스트
	sld_bent_leg							= 6,            //배근태그(2,3루 용)
	sld_base_touchHB						= 7,            //홈베이스 태치
	sld_bent_legHB_3B						= 8,            //배근(홈베이스 -(1,3루))백업 사용 
	sld_head_firstHB						= 9,            //헤드퍼스트(홈베이스)
	UnUsed									= 10,           //미사용
	lead_sliding							= 11,           //리드 헤드퍼스트
	lead_stand								= 12,           //리드 스탠드 정지
	move_stop								= 13,			//단순 이동계열 후 도착
	breakRun								= 14,			//주루실패 코스
	baseIn_normal							= 15,			//출전
	fullRun_HB								= 16,			//풀런 홈베이스 도착
	sld_bent_legHB_1B						= 17,
	finish_safe_normal						= 18,			//관전자용 1. 타자 기본 베이스 도착 모션 SAFE
	return_short_base						= 19,
    Base1B_Compete							= 20, // 베이스 사인을 받아 리드 후에 스탠바이를 함. 다시 돌아갔다가 돌파하기 위해 주로 경쟁 발생시 사용
}

/// <summary>
/// 주자 타구 판단 시점
/// </summary>
public enum RunnerBallJudgmentTiming
{
	OnHit = 0,
	OnBound,
	OnCatch,
	OnThrow,
}

/// <summary>
/// Max counts the members before it (28) and can size a table indexed by these keys.
/// </summary>
public enum SliceBattedBallData
{
	SLICE_BALL_BASE_ANGLE,
		BATTING_LH_ANGLE_MAX,       
		BATTING_LH_ANGLE_BASE,      
		BATTING_LH_ANGLE_MIN,       
		BATTING_LH_ANGLE_MAX_RATIO,  
		BATTING_LH_ANGLE_BASE_RATIO, 
		BATTING_LH_ANGLE_MIN_RATIO,  
		BATTING_PULL_ANGLE,          
		BATTING_LR_ANGLE_BASE,           
		BATTING_PUSH_ANGLE,          
		BATTING_PULL_ANGLE_RATIO,    
		BATTING_LR_ANGLE_BASE_RATIO,     
		BATTING_PUSH_ANGLE_RATIO,    
		BATTING_SPEED_MAX,           
		BATTING_SPEED_BASE,          
		BATTING_SPEED_MIN,           
		BATTING_SPEED_MAX_RATIO,     
		BATTING_SPEED_BASE_RATIO,    
		BATTING_SPEED_MIN_RATIO,     
		BATTING_ANGLE_POINT1_MAX_SPEED,
		BATTING_ANGLE_POINT1_MIN_SPEED,
		BATTING_ANGLE_POINT1_RATIO,    
		BATTING_ANGLE_POINT2_MAX_SPEED,
		BATTING_ANGLE_POINT2_MIN_SPEED,
		BATTING_ANGLE_POINT2_RATIO, 
		BATTING_ANGLE_POINT3_MAX_SPEED,
		BATTING_ANGLE_POINT3_MIN_SPEED,
		BATTING_ANGLE_POINT3_RATIO, 
		Max
}

/// <summary>
/// 게임에 표시될 공인 홈런볼, 특수볼의 종류
/// </summary>
public enum SpecialBallKind
{
	BallSpeed = 1,
	BallType,
	MultScore,
	Item,

	Max,
}
/// <summary>
/// 구장 자동 얼라인 대상 인터페이스
/// </summary>
public interface IStadiumObject
{
	Renderer GetRenderer
	{
		get;
	}
}


/// <summary>
/// Callback signatures carry the inning first so a receiver can tell which inning the data belongs
/// to.
/// </summary>
public delegate void HitplayBackData (int inning,SimulationResult _simulationResult, int _outNum,List<int[]> _hitboundList,List<Vector3> _terminatePos,List<ReachType> _reachTypeList ,List<Vector3> _followPosList, List<bool> _tagOutList,List<Vector3> _throwPosA,List<Vector3> _throwPosB, int specialballType, float battedBallPower);
public delegate void AttackerForceData(int inning,ReachType _type , int _baseIndex );
public delegate void AttackerBaseChangeData(int inning,int _nextbaseIndex);

public delegate void ThrowAngleUpdate(float angle);



/// <summary>
/// OBSERVE : 셰이더:효과 관련 분류에 들어가는 이넘 종류, 다소 불확실 한 부분이 있음(20160902)
/// </summary>
public enum PlayerShader
{
	none = 0,
	ToonyRimLight,
	ReflectiveDiffuse,
}
