namespace Season
{
	/// <summary>
	/// One scheduled match of a season: the teams and, once played, the result.
	/// </summary>
	public class MatchInfo
	{
	}

}
