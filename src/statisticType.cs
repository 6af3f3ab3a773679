/// <summary>
/// Statistic type enum with a single member, total, equal to 0.
/// </summary>
public enum statisticType
{
	total
}
