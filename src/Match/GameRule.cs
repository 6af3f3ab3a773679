/*
 * Game rules Normal 0 and FullCount 1, with Max at 2, one past them.
 */
namespace Match
{
	public enum GameRule
	{
		Normal,
		FullCount,
		Max
	}
}
