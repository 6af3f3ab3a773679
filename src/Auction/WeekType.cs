/*
 * Holds a single constant, Count, equal to 7, and no other members.
 */
namespace Auction
{
	public enum WeekType
	{
		Count = 7
	}
}
