namespace Season
{
	/// <summary>
	/// Players of the season ordered by each record.
	/// </summary>
	public class PlayerRecRanking
	{
	}

}
