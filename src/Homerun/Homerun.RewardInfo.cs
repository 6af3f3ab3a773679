/*
 * Holds a homerun run's item rewards in one list made in the constructor; AddRewardItem skips
 * nulls, so the count covers only items actually added.
 */
using System.Collections.Generic;

namespace Homerun
{
	/// <summary>
	/// Rewards of a homerun mode run.
	/// </summary>
	public class RewardInfo
	{
		public List<ItemUnitEx> lstRewardItem { get; private set; }

		public RewardInfo() { lstRewardItem = new List<ItemUnitEx>(); }

		public int GetRewardItemCount() { return lstRewardItem.Count; }
		public void AddRewardItem(ItemUnitEx item) { if (item != null) lstRewardItem.Add(item); }
		public void Clear() { lstRewardItem.Clear(); }
	}
}
