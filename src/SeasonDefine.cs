/*
 * Defines season-mode enums: series stages, home-run derby parameters, match and season statuses,
 * mission targets, and batter and pitcher award kinds.
 */
using UnityEngine;

/// <summary>
/// Stages count up from PennantRace = 0, so Reset is 9 and None (-1) sits outside that range.
/// </summary>
public enum SeasonSeries
{
	None = -1,
		PennantRace = 0,
		PennantResult,

		PostSeason_C,
		PostSeason_B,
		PostSeason_A,
		PostSeason_S,
		SeriesResult,

		SeasonResult,
		SeasonEnd,
		Reset,
}

/// <summary>
/// Values count up implicitly from PlayTime = 0, so BallSpeed is 20 and Max is 21.
/// </summary>
public enum SeasonHomerunDefine
{
	PlayTime = 0,
	PlayTime_Rematch,
	BonusTime_Distance,
	BonusTime,

	Focus_Max,
	Focus_Swing,
	Focus_Looking,

	Focus_Stat_100_91,
	Focus_Stat_90_81,
	Focus_Stat_80_71, 
	Focus_Stat_70_61,
	Focus_Stat_60_51,
	Focus_Stat_50_41,
	Focus_Stat_40_31,
	Focus_Stat_30_21,
	Focus_Stat_20_0,

	AI_HitChance,
	AI_HitChance_Rematch,

	RoundMax,
	PitcherUID,
	BallSpeed,

	Max,
}

public enum SeasonMatchStatus
{
	Waiting = 0,
	Playing,
	Ending,
}

/// <summary>
/// Values come in gapped blocks (0–4, 11–14, 20–23, 30–33), so stepping one by one lands on unused
/// numbers.
/// </summary>
public enum SeasonStatus
{
	None		= 0,
	Create		= 1,
	Playing		= 2,
	Result		= 3,
	Ending		= 4,
	MatchStart	= 11,
	MatchFinish = 12,
	MatchResult = 13,
	MatchResultEx = 14,
	Load_Info = 20,
	Load_MyRecord = 21,
	Load_AIRecord = 22,
	Load_Schedule = 23,
	HRDerbyStart = 30,
	HRDerbyPlaying = 31,
	HRDerbyFinish = 32,
	HRDerbyResult = 33,
}


public enum SeasonMissionTargetType
{
	None,
	PlayerStreak,
	TeamStreak,
	PlayerPitcher,
	PlayerBatter,
	TeamPitcher,
	TeamBatter,
	Match // 미션에서 경기한 팀의 경기 기록으로 조회토록 추가.
}

/// <summary>
/// B_MAX is 8, the count of award kinds from 0 onward; None is -1.
/// </summary>
public enum SeasonBatterAwardType
{
	None = -1,
		B_AVG		= 0,
		B_HIT		,
		B_Homerun	,
		B_StealSuccess,
		B_RBI		,
		B_Runs		,
		B_SLG		,
		B_OBP		,
		B_MAX		,
}

/// <summary>
/// P_MAX is 7, the number of pitcher award kinds starting at P_Win = 0.
/// </summary>
public enum SeasonPitcherAwardType
{
	None = -1,
	P_Win = 0,
	P_ERA,
	P_PStrikeOut,
	P_Inning,
	P_Hold, 
	P_Save,
	P_WHIP,
	P_MAX,
}
