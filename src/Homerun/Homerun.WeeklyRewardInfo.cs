namespace Homerun
{
	/// <summary>
	/// The weekly rank reward of the homerun mode: the week, the user's final record and rank, and
	/// the money and items given.
	/// </summary>
	public class WeeklyRewardInfo
	{
		public WeeklyRewardInfo() { rewardItemInfo = new RewardInfo(); }

		public int weeklyIndex { get; private set; }
		public RankRecordInfo resultRecordInfo { get; private set; }
		public int rewardMoney { get; private set; }
		public RewardInfo rewardItemInfo { get; private set; }

		public void Clear()
		{
			weeklyIndex = 0;
			resultRecordInfo = null;
			rewardMoney = 0;
			rewardItemInfo.Clear();
		}

		public void SetRewardWeeklyIndex(int weeklyID) { weeklyIndex = weeklyID; }
		public void AddMyRecord(RankRecordInfo record) { resultRecordInfo = record; }
		public void SetRewardMoney(int money) { rewardMoney = money; }
		public void AddRewardItemInfo(ItemUnitEx item) { rewardItemInfo.AddRewardItem(item); }
	}
}
