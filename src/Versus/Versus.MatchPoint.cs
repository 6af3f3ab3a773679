namespace Versus
{
	/// <summary>
	/// Rank points of one match.
	/// </summary>
	public class MatchPoint
	{
	}

}
