namespace Season
{
	/// <summary>
	/// One of the two all-star teams.
	/// </summary>
	public class AllStarTeam
	{
	}

}
