namespace TurnVersus
{
	/// <summary>
	/// A turn versus match.
	/// </summary>
	public class MatchInfo
	{
	}

}
