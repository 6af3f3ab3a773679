/*
 * Record screen enums for homerun stats, load sources, batter and pitcher ranking columns, tabs,
 * and team record columns. Each ends with a Max member equal to its count; for example,
 * TeamRecordType.Max is 15, which can size arrays indexed by these values.
 */
namespace Integration.Record
{
	public enum HomerunType
	{
		Point,
		Distance,
		Homerun,
		Combo,
		Max
	}

	public enum LoadType
	{
		VersusAction,
		VersusSimul,
		Season,
		Max
	}

	public enum MainBatterRankingType
	{
		B_AVG,
		B_HIT,
		B_Homerun,
		B_StealSuccess,
		B_RBI,
		B_Max
	}

	public enum MainPitcherRankingType
	{
		P_ERA,
		P_Win,
		P_Hold,
		P_Save,
		P_PStrikeOut,
		P_Max
	}

	public enum TabType
	{
		Main,
		Team,
		Pitcher,
		Batter,
		Max
	}

	public enum TeamRecordType
	{
		GameCount,
		WinRate,
		Win,
		Lose,
		Draw,
		Runs,
		AVG,
		HIT,
		Homerun,
		StealSuccess,
		ERA,
		OBA,
		WHIP,
		PStrikeOut,
		BSD,
		Max
	}
}
