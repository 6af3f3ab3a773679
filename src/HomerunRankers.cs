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
	/// The eight best homerun hitters of the season ranking.
	/// </summary>
	public bool Build(SeasonManager seasonMgr)
	{
		rankers.Clear();
		List<BatterRecord> sorted = seasonMgr.playerRecRanking.GetBatterRecordRanking(UnitEnum.PlayerRecord.B_Homerun, false, true);
		if (sorted == null) return false;
		for (int i = 0; i < sorted.Count && rankers.Count < 8; ++i) rankers.Add(sorted[i]);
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
