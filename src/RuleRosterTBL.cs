using System.Collections.Generic;

/// <summary>
/// Roster packs: the players a pack gives, one row a pick (lineup slot, position, description,
/// the candidate players of that pick).
/// </summary>
public class RuleRosterTBL : Singleton<RuleRosterTBL>, ITable
{
	private Dictionary<int, List<RuleRosterData>> dicData = new Dictionary<int, List<RuleRosterData>>();

	public override string ToString()
	{
		return string.Format("RuleRosterTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "RuleRosterTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: roster ID, lineup index, lineup position, description string, then one candidate
	/// player ID a column.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			int i = 0;
			int rosterID = int.Parse(cells[i++]);
			RuleRosterData data = new RuleRosterData();
			data.lineupIndex = int.Parse(cells[i++]);
			data.lineupPosition = int.Parse(cells[i++]);
			data.desc = int.Parse(cells[i++]);
			data.playerCount = cells.Length - i;
			data.playerID = new int[data.playerCount];
			for (int p = 0; p < data.playerCount; ++p)
				data.playerID[p] = int.Parse(cells[i++]);

			List<RuleRosterData> list;
			if (!dicData.TryGetValue(rosterID, out list))
				dicData.Add(rosterID, list = new List<RuleRosterData>());
			list.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// The pick of a roster pack at index (0 = first); null when there is none.
	/// </summary>
	public static RuleRosterData GetData(int rosterID, int index = 0)
	{
		List<RuleRosterData> list;
		if (!Inst.dicData.TryGetValue(rosterID, out list) || index < 0 || list.Count <= index)
			return null;
		return list[index];
	}
}
