/*
 * Explicit values 0 to 9 keep each step's number stable if members are reordered.
 */
namespace Season.Auto
{
	public enum Step
	{
		None = 0,
		Entry = 1,
		RoundCheck = 2,
		MatchCheck = 3,
		MatchStart = 4,
		MatchDoing = 5,
		MatchResult = 6,
		MatchResultEx = 7,
		NextRound = 8,
		Recharter = 9,
	}
}
