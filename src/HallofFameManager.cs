using System.Collections.Generic;

/// <summary>
/// Hall of fame: one entry a record kind of the type table, with the leader of the total and the
/// weekly ranking, the user's own rank and the ranking lines last asked for.
/// </summary>
public class HallofFameManager : Singleton<HallofFameManager>
{
	public enum TYPE
	{
		TOTAL = 0,
		WEEKLY = 1,
	}

	/// <summary>
	/// A leader of a record kind as the list reply gives it.
	/// </summary>
	public class Leader
	{
		public long record;
		public int rank;
		public string teamName;
		public int nation;
	}

	Dictionary<int, HallofFameData> dicData = new Dictionary<int, HallofFameData>();
	Dictionary<int, Leader>[] leaders = { new Dictionary<int, Leader>(), new Dictionary<int, Leader>() };

	public int Weekly { get; set; }
	public ExpireTimer WekklyRankExpireTime;

	/// <summary>
	/// One entry for each record kind of the type table.
	/// </summary>
	public void InitList()
	{
		dicData.Clear();
		Dictionary<int, HOFTypeDefineData> types = HOFTypeDefineTBL.GetDataList();
		if (types == null) return;
		foreach (KeyValuePair<int, HOFTypeDefineData> kv in types)
			dicData[kv.Key] = new HallofFameData(kv.Value);
	}

	public void Clear()
	{
		leaders[0].Clear();
		leaders[1].Clear();
		foreach (HallofFameData d in dicData.Values)
		{
			d.totalRanking.Clear();
			d.weeklyRanking.Clear();
		}
	}

	public HallofFameData GetData(int subType)
	{
		HallofFameData data;
		return dicData.TryGetValue(subType, out data) ? data : null;
	}

	public Leader GetLeader(TYPE type, int subType)
	{
		Leader leader;
		return leaders[(int)type].TryGetValue(subType, out leader) ? leader : null;
	}

	/// <summary>
	/// The leader of a record kind (a line with its team name), or the user's own record and rank
	/// in it (a line without a team name; the user ranked first comes again with the user's name,
	/// as the leader).
	/// </summary>
	public void ApplyData(TYPE type, int subType, long record, int rank, string teamName, int nation)
	{
		if (string.IsNullOrEmpty(teamName))
		{
			HallofFameData data = GetData(subType);
			if (data == null) { data = new HallofFameData(null); dicData[subType] = data; }
			// slot 1 the total, slot 0 the weekly, as the rankings keep them
			data.myRank[type == TYPE.TOTAL ? 1 : 0] = rank;
			data.myRecord[type == TYPE.TOTAL ? 1 : 0] = record;
			return;
		}
		Leader leader = GetLeader(type, subType);
		if (leader == null) { leader = new Leader(); leaders[(int)type][subType] = leader; }
		leader.record = record;
		leader.rank = rank;
		leader.teamName = teamName;
		leader.nation = nation;
	}

	/// <summary>
	/// A ranking of a record kind; the first line is the user's own. The week is INVALID_INDEX for
	/// the total ranking.
	/// </summary>
	public void ApplyRankingPlayer(int weekly, int subType, List<HallofFameRankingData> rankData)
	{
		HallofFameData data = GetData(subType);
		if (data == null) { data = new HallofFameData(null); dicData[subType] = data; }
		bool isTotal = weekly == StaticFunc.INVALID_INDEX;
		// The weekly box reads slot 0; the total rank is kept in slot 1.
		int slot = isTotal ? 1 : 0;
		List<HallofFameRankingData> list = isTotal ? data.totalRanking : data.weeklyRanking;
		list.Clear();
		if (rankData == null || rankData.Count == 0) return;
		list.AddRange(rankData);
		// the user's own line carries the user's rank (0 when not ranked)
		data.myRank[slot] = rankData[0].rank;
		data.myRecord[slot] = rankData[0].record;
		if (!isTotal) data.weekly = weekly;
	}
}
