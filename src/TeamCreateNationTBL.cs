/*
 * Loads nation rows into three maps keyed by nationID: the nation itself, its continent and its
 * align value. GetTeamNationData looks a nation up by id, GetTeamNationBycontinent filters nations
 * by continent, and CompareByAlign orders them by align. Initialize must run before any static
 * getter, since each getter reads the maps on Inst.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Nations a team (or a club) can pick, grouped by continent; align is the list order.
/// </summary>
public class TeamCreateNationTBL : Singleton<TeamCreateNationTBL>, ITable
{
	private Dictionary<int, TeamNationData> dicData = new Dictionary<int, TeamNationData>();
	private Dictionary<int, int> dicAlign = new Dictionary<int, int>();
	private Dictionary<int, TeamNationData.continent> dicContinent = new Dictionary<int, TeamNationData.continent>();

	public override string ToString()
	{
		return string.Format("TeamCreateNationTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreateNationTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		dicAlign.Clear();
		dicContinent.Clear();
	}

	/// <summary>
	/// Columns: nationID, continent, align, name, icon, small icon.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TeamNationData data = new TeamNationData();
			int i = 0;
			data.nationID = int.Parse(cells[i++]);
			dicContinent[data.nationID] = (TeamNationData.continent)int.Parse(cells[i++]);
			dicAlign[data.nationID] = int.Parse(cells[i++]);
			data.nationName = cells[i++];
			data.iconName = cells[i++];
			data.iconSmallName = cells[i++];
			// Add throws on a repeated nationID. The continent and align writes above use the
			// indexer, so those two are already overwritten by then.
			dicData.Add(data.nationID, data);
		}
		reader.Close();
		return true;
	}

	public static TeamNationData GetTeamNationData(int nationID)
	{
		TeamNationData data = null;
		if (!Inst.dicData.TryGetValue(nationID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), nationID);
		return data;
	}

	public static List<TeamNationData> GetTeamNationBycontinent(TeamNationData.continent continent)
	{
		List<TeamNationData> list = new List<TeamNationData>();
		// Dictionary order, not align order; sort the result with CompareByAlign to get the list
		// order.
		foreach (TeamNationData data in Inst.dicData.Values)
		{
			if (Inst.dicContinent[data.nationID] == continent)
				list.Add(data);
		}
		return list;
	}

	public static int CompareByAlign(TeamNationData a, TeamNationData b)
	{
		int x = 0, y = 0;
		// A nation missing from dicAlign counts as 0. For example, aligns 3 and 1 give
		// 3.CompareTo(1) > 0, so b sorts first.
		Inst.dicAlign.TryGetValue(a.nationID, out x);
		Inst.dicAlign.TryGetValue(b.nationID, out y);
		return x.CompareTo(y);
	}
}
