/*
 * Homerun mode enums for ranking and record kinds, each ending in a Max count, game phases from
 * Main to Result, and the pitcher's hand.
 */
namespace Homerun
{
	public enum HomerunRankType
	{
		None = -1,
		PointRank,
		HomerunRank,
		Max
	}

	public enum HomerunRecordType
	{
		PointRecord,
		HomerunRecord,
		ComboRecord,
		DistanceRecord,
		Max
	}

	public enum HomerunState
	{
		Main,
		Start,
		Playing,
		Result
	}

	public enum SelectPitcherType
	{
		Left_Hand,
		Right_Hand
	}
}
