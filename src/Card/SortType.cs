/*
 * Card sort orders by high or low overall and old or new player, with HighOverall 0 as the
 * default.
 */
namespace Card
{
	public enum SortType
	{
		HighOverall,
		LowOverall,
		OldPlayer,
		NewPlayer
	}
}
