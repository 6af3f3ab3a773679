namespace Season
{
	/// <summary>
	/// Rewards the server handed out after a match.
	/// </summary>
	public class ProvidedRewardInfo
	{
	}

}
