/*
 * Card filter choices of all, pitchers or batters, where All is 0 and so the default.
 */
namespace Card
{
	public enum FilterType
	{
		All,
		Pitcher,
		Batter
	}
}
