namespace Season
{
	/// <summary>
	/// One player picked for an all-star team.
	/// </summary>
	public class AllStarPlayer
	{
	}

}
