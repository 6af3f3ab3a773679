using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Hall of fame screen: the week, the record kinds with their leaders, and the ranking of the kind opened.
/// </summary>
public class HallofFameUI : UIBase
{
	[SerializeField] UILabel label_Weekly = null;
	[SerializeField] UILabel label_RankCount = null;
	[SerializeField] UILabel label_MyRank = null;
	[SerializeField] UILabel label_Leaders = null;
	[SerializeField] UILabel label_Ranking = null;

	public Action<HallofFameManager.TYPE, int> onClickRank;

	/// <summary>
	/// The week, and a line for each record kind of the type table: its name, the total leader and
	/// record, and the weekly leader and record.
	/// </summary>
	public void ApplyList(HallofFameManager mgr)
	{
		UIUtil.SetLabel(label_Weekly, Manage.Utility.GetStringFormat(912002, mgr.Weekly));
		StringBuilder lines = new StringBuilder();
		foreach (KeyValuePair<int, HOFTypeDefineData> kind in HOFTypeDefineTBL.GetDataList())
		{
			if (lines.Length > 0) lines.Append('\n');
			lines.AppendFormat("{0}: {1} ({2}: {3})", Manage.Utility.GetString(kind.Value.NameStringID),
				LeaderText(mgr.GetLeader(HallofFameManager.TYPE.TOTAL, kind.Key)), Manage.Utility.GetString(970328),
				LeaderText(mgr.GetLeader(HallofFameManager.TYPE.WEEKLY, kind.Key)));
		}
		UIUtil.SetLabel(label_Leaders, lines.ToString());
	}

	static string LeaderText(HallofFameManager.Leader leader)
	{
		return leader != null ? leader.teamName + " " + Manage.Utility.GetMoneyText(leader.record) : "-";
	}

	/// <summary>
	/// The count of teams ranked and the user's rank; the total ranking's lines (rank, team, record).
	/// </summary>
	public void ApplyRanking(HallofFameData data, HallofFameManager.TYPE type)
	{
		if (data == null) return;
		List<HallofFameRankingData> ranking = (type == HallofFameManager.TYPE.TOTAL) ? data.totalRanking : data.weeklyRanking;
		// the list's first line is the user's own, not a ranked team
		int count = ranking.Count - 1;
		UIUtil.SetLabel(label_RankCount, count.ToString());
		UIUtil.SetLabel(label_MyRank, data.myRank[type == HallofFameManager.TYPE.TOTAL ? 1 : 0].ToString());
		// the weekly ranking opens in its own box
		if (type != HallofFameManager.TYPE.TOTAL) return;
		StringBuilder lines = new StringBuilder();
		for (int i = 1; i < ranking.Count; ++i)
		{
			if (lines.Length > 0) lines.Append('\n');
			lines.AppendFormat("{0}  {1}  {2}", ranking[i].rank, ranking[i].teamName, Manage.Utility.GetMoneyText(ranking[i].record));
		}
		UIUtil.SetLabel(label_Ranking, lines.ToString());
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
