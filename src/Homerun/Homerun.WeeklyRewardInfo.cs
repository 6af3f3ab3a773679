namespace Homerun
{
	/// <summary>
	/// The weekly rank reward of the homerun mode.
	/// </summary>
	public class WeeklyRewardInfo
	{
	}

}
