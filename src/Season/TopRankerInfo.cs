namespace Season
{
	/// <summary>
	/// A player placed on a season record ranking.
	/// </summary>
	public class TopRankerInfo
	{
	}

}
