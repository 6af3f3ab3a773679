using System.Collections.Generic;
using TurnVersus;

/// <summary>
/// State of the turn versus mode: the week, the matches running and played, the loaded matches
/// and the closing of the last week.
/// </summary>
public class TurnVersusManager : Singleton<TurnVersusManager>
{
	public Match.DataManager matchDataMgr { get; private set; }
	public WeeklyInfo weeklyInfo { get; private set; }
	public WeeklyResult weeklyResult { get; private set; }

	List<MatchInfo> matchInfos = new List<MatchInfo>();
	List<MatchInfo> historyInfos = new List<MatchInfo>();
	Dictionary<uint, MatchInfoEx> matchInfoExs = new Dictionary<uint, MatchInfoEx>();

	public int weeklyNo { get { return weeklyInfo.weeklyNo; } }
	public int gradePoint { get { return weeklyInfo.activePoint; } set { weeklyInfo.activePoint = value; } }

	/// <summary>
	/// The active point the last inning played brought.
	/// </summary>
	public int curInningPoint { get; set; }

	public List<MatchInfo> matches { get { return matchInfos; } }
	public List<MatchInfo> historyMatches { get { return historyInfos; } }

	public void Initialize()
	{
		matchDataMgr = new Match.DataManager(Match.GameMode.TurnVersus);
		weeklyInfo = new WeeklyInfo();
	}

	public void RegLoad()
	{
	}

	public void Destroy()
	{
		matchInfos.Clear();
		historyInfos.Clear();
		matchInfoExs.Clear();
		matchDataMgr = null;
	}

	public void ClearMatchInfo() { matchInfos.Clear(); }
	public void AddMatchInfo(MatchInfo info) { if (info != null) matchInfos.Add(info); }
	public void ClearHistoryMatchInfo() { historyInfos.Clear(); }
	public void AddHistoryMatchInfo(MatchInfo info) { if (info != null) historyInfos.Add(info); }

	public MatchInfo GetMatchInfo(uint matchID)
	{
		MatchInfo info = matchInfos.Find(m => m.matchIDx == matchID);
		return info ?? historyInfos.Find(m => m.matchIDx == matchID);
	}

	public void ClearMatchInfoEx() { matchInfoExs.Clear(); }

	public void AddMatchInfoEx(MatchInfoEx info, bool replace)
	{
		if (info == null) return;
		if (replace || !matchInfoExs.ContainsKey(info.matchIDx)) matchInfoExs[info.matchIDx] = info;
	}

	public MatchInfoEx GetMatchInfoEx(uint matchID)
	{
		MatchInfoEx info;
		return matchInfoExs.TryGetValue(matchID, out info) ? info : null;
	}

	public void RemoveMatchInfoEx(uint matchID) { matchInfoExs.Remove(matchID); }

	/// <summary>
	/// The week is closed: its records become those of the result and a new week starts empty.
	/// </summary>
	public void SetWeeklyResult(WeeklyResult result)
	{
		weeklyResult = result;
		if (result == null) return;
		curInningPoint = result.activePoint - weeklyInfo.activePoint;
		weeklyInfo.weeklyNo = result.weeklyNo + 1;
		weeklyInfo.activePoint = 0;
		for (int i = 0; i < weeklyInfo.weeklyRecord.Length; ++i) weeklyInfo.weeklyRecord[i] = 0;
	}
}
