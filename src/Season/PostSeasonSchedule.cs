namespace Season
{
	/// <summary>
	/// One post-season series: its two teams and its rounds.
	/// </summary>
	public class PostSeasonSchedule
	{
	}

}
