namespace Season
{
	/// <summary>
	/// One award given to a player at the end of a season.
	/// </summary>
	public class PlayerAwardInfo
	{
	}

}
