using System;
using UnityEngine;

/// <summary>
/// Hall of fame screen: the record kinds with their leaders, and the ranking of the kind opened.
/// </summary>
public class HallofFameUI : UIBase
{
	[SerializeField] UILabel label_Weekly = null;
	[SerializeField] UILabel label_RankCount = null;
	[SerializeField] UILabel label_MyRank = null;
	[SerializeField] UILabel label_LeaderName = null;
	[SerializeField] UILabel label_LeaderRecord = null;

	public Action<HallofFameManager.TYPE, int> onClickRank;

	public void ApplyList(HallofFameManager mgr)
	{
		UIUtil.SetLabel(label_Weekly, mgr.Weekly.ToString());
		// The total leader of the first record kind.
		foreach (int subType in HOFTypeDefineTBL.GetDataList().Keys)
		{
			HallofFameManager.Leader leader = mgr.GetLeader(HallofFameManager.TYPE.TOTAL, subType);
			UIUtil.SetLabel(label_LeaderName, leader != null ? leader.teamName : "-");
			UIUtil.SetLabel(label_LeaderRecord, leader != null ? leader.record.ToString() : "-");
			break;
		}
	}

	public void ApplyRanking(HallofFameData data, HallofFameManager.TYPE type)
	{
		if (data == null) return;
		// the list's first line is the user's own, not a ranked team
		int count = ((type == HallofFameManager.TYPE.TOTAL) ? data.totalRanking.Count : data.weeklyRanking.Count) - 1;
		UIUtil.SetLabel(label_RankCount, count.ToString());
		UIUtil.SetLabel(label_MyRank, data.myRank[type == HallofFameManager.TYPE.TOTAL ? 1 : 0].ToString());
	}

	/// <summary>
	/// Opens the total ranking of the first record kind, or of the kind given.
	/// </summary>
	public void OnClickTotalRank() { OnClickTotalRank(1); }

	public void OnClickTotalRank(int subType)
	{
		if (onClickRank != null) onClickRank(HallofFameManager.TYPE.TOTAL, subType);
	}

	public void OnClickWeeklyRank() { OnClickWeeklyRank(1); }

	public void OnClickWeeklyRank(int subType)
	{
		if (onClickRank != null) onClickRank(HallofFameManager.TYPE.WEEKLY, subType);
	}
}
