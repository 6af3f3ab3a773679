namespace Homerun
{
	/// <summary>
	/// Rewards of a homerun mode game.
	/// </summary>
	public class RewardInfo
	{
	}

}
