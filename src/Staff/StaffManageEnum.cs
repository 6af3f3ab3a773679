/*
 * Staff sort orders and role filters; filter None is 0.
 */
namespace Staff
{
	public enum SortType
    {
        Grade,
        NewCoach,
        OldCoach
    };

	public enum FilterType
	{
		None,
		Manager,
		Pitcher,
		Batter,
        Head
	};
}
