namespace Season
{
	/// <summary>
	/// Rewards of the running season: the last match reward and what the server handed out.
	/// </summary>
	public class RewardInfo
	{
		public RewardInfo() { providedRewardInfo = new ProvidedRewardInfo(); }

		public ProvidedRewardInfo providedRewardInfo { get; private set; }
		public ItemUnit pickItem { get; private set; }
		public ItemUnit comboItem { get; private set; }

		public void SetPickItem(int itemId, int itemCount) { pickItem = new ItemUnit(itemId, (long)itemCount); }
		public void SetComboItem(int itemId, int itemCount) { comboItem = new ItemUnit(itemId, (long)itemCount); }

		public void Clear()
		{
			providedRewardInfo.Clear();
			pickItem = null;
			comboItem = null;
		}
	}
}
