using System.Collections.Generic;

/// <summary>
/// Entrants of the season homerun derby: the season's homerun leaders, one of them may be the
/// user's batter.
/// </summary>
public class HomerunRankers
{
	List<BatterRecord> rankers = new List<BatterRecord>();

	public int maxCount { get { return rankers.Count; } }
	public bool isValid { get { return 0 < rankers.Count; } }

	/// <summary>
	/// The eight best homerun hitters of the season's records (the teams' as the server sent them);
	/// the user's team is represented by its best (in the last place when he is not among them).
	/// Without him the user has no derby.
	/// </summary>
	public bool Build(SeasonManager seasonMgr)
	{
		rankers.Clear();
		List<BatterRecord> sorted = new List<BatterRecord>();
		foreach (Season.Team team in seasonMgr.teamMgr.teams) sorted.AddRange(team.recordInfo.batterRecords);
		sorted.Sort(BatterRecord.CompareByHomerun);
		BatterRecord mine = sorted.Find(r => seasonMgr.IsUserTeam(r.teamID));
		sorted.RemoveAll(r => r != mine && seasonMgr.IsUserTeam(r.teamID));
		for (int i = 0; i < sorted.Count && rankers.Count < 8; ++i) rankers.Add(sorted[i]);
		if (mine == null) rankers.Clear();
		else if (!rankers.Contains(mine)) rankers[rankers.Count - 1] = mine;
		return isValid;
	}

	public bool GetMyRanker(int userTeamID, ref int index, ref BatterRecord record)
	{
		for (int i = 0; i < rankers.Count; ++i)
		{
			if (rankers[i].teamID == userTeamID) { index = i; record = rankers[i]; return true; }
		}
		return false;
	}

	public bool GetAIRanker(int i, ref BatterRecord record)
	{
		if (i < 0 || i >= rankers.Count) return false;
		record = rankers[i];
		return true;
	}
}
