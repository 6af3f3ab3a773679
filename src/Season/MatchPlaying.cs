namespace Season
{
	/// <summary>
	/// The matches of the round being played.
	/// </summary>
	public class MatchPlaying
	{
	}

}
