namespace Season
{
	/// <summary>
	/// A post-season match as the server sends it, with its series and round.
	/// </summary>
	public class MatchInfoEx
	{
	}

}
