namespace Versus
{
	/// <summary>
	/// Rank point at the end of one day of the season.
	/// </summary>
	public class DayPoint
	{
		public int matchDay;
		public int rankPoint;
	}
}
