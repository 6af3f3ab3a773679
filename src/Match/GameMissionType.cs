/*
 * In-game mission kinds: None at 0, followed by 25 goals from Hit at 1 to PitcherChange at 25,
 * covering batting, running, pitching and winning.
 */
namespace Match
{
	public enum GameMissionType
	{
		None,
		Hit,
		Hit_2,
		Hit_3,
		Steal,
		DoublePlay,
		Score,
		SoloHomerun,
		TwoRunHomerun,
		ThreeRunHomerun,
		Grandslam,
		Bunt,
		PerfectPitch,
		StealBlock,
		SacrifyFly,
		CyclingHits,
		StrikeOut,
		Shutout,
		CompleteGame,
		Save,
		QualityStart,
		MatchWin,
		BaseOnBalls,
		NoScore,
		GoodPitch,
		PitcherChange
	}
}
