namespace Season
{
	/// <summary>
	/// Rewards of the running season: what the server handed out.
	/// </summary>
	public class RewardInfo
	{
		public RewardInfo() { providedRewardInfo = new ProvidedRewardInfo(); }

		public ProvidedRewardInfo providedRewardInfo { get; private set; }
		public void Clear()
		{
			providedRewardInfo.Clear();
		}
	}
}
