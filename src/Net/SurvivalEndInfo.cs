/*
 * Holds the survival rank info at the end of a run, plus any rewards already granted.
 */
using System.Collections.Generic;

namespace Net
{
	public class SurvivalEndInfo
	{
		#region var
		public Survival.RankInfo								svRankInfo;			// 서바이벌 랭크 정보

		public List<ItemUnitEx>									lstRemainReward;	// 게임더하기 보상이 있는 경우 >> 보상 나간거 여기에 들어간다

		#endregion

		#region property
		/// <summary>
		/// Reads svRankInfo without a null check, so it needs svRankInfo to be set, unlike the two
		/// counters below, which fall back to 0.
		/// </summary>
		public List<Survival.RewardItemInfo>					lstRewardInfo		{ get { return svRankInfo.lstRewardInfo; } }

		public int												prevWinCount		{ get { return (svRankInfo != null) ? svRankInfo.bestWinCount : 0; } }
		public int												prevRankNo			{ get { return (svRankInfo != null) ? svRankInfo.rank : 0; } }


		#endregion

		#region method
		#endregion
	}
}
