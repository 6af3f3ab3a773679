namespace Versus
{
	/// <summary>
	/// Rank points of one day.
	/// </summary>
	public class DayPoint
	{
	}

}
