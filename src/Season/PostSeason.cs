namespace Season
{
	/// <summary>
	/// The post-season bracket: the schedule of each series and the match being played.
	/// </summary>
	public class PostSeason
	{
	}

}
