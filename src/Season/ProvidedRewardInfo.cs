using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// Rewards the server handed out at the end of a season or a series.
	/// </summary>
	public class ProvidedRewardInfo
	{
		public int seasonMVP;
		public int seasonRank;
		public int goldenGlove;
		public int playerRecord;
		public int seriesMVP;
		public int seriesRank;
		public List<ItemUnit> rewardItems { get; private set; }

		public ProvidedRewardInfo() { rewardItems = new List<ItemUnit>(); }

		public void Clear()
		{
			seasonMVP = seasonRank = goldenGlove = playerRecord = seriesMVP = seriesRank = 0;
			rewardItems.Clear();
		}
	}
}
