namespace Season
{
	/// <summary>
	/// Builds the two all-star teams of a season from the players the server picked.
	/// </summary>
	public class AllStarFactory
	{
	}

}
