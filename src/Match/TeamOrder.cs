/*
 * Indexes the two sides, away first; MAX counts them, giving 2.
 */
namespace Match
{
	public enum TeamOrder
	{
		AWAY = 0,
		HOME,
		MAX
	}
}
