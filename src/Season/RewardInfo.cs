namespace Season
{
	/// <summary>
	/// Rewards of the last season match.
	/// </summary>
	public class RewardInfo
	{
	}

}
