/*
 * Club history tab kinds, and history steps numbered 0 to 2 with Max at 3 as their count.
 */
namespace ClubOccupyHistory
{
	public enum ClubHistoryTabType
	{
		MatchRecord,
		PitcherRecord,
		BatterRecord
	}

	public enum StepType
	{
		ClubHistory,
		TeamHistory,
		StadiumHistory,
		Max
	}
}
