using System.Collections.Generic;

/// <summary>
/// One team choice of a select-team card pack: the team and the item (pack) given for it.
/// </summary>
public class RuleTeamItemData
{
	public int listID;
	public int teamNO;
	public int itemID;
}

/// <summary>
/// Select-team card packs (선수 제한): the team packs of each list, keyed by the pack item's
/// effect value.
/// </summary>
public class RuleTeamItemListTBL : Singleton<RuleTeamItemListTBL>, ITable
{
	private Dictionary<int, List<RuleTeamItemData>> dicData = new Dictionary<int, List<RuleTeamItemData>>();

	public override string ToString()
	{
		return string.Format("RuleTeamItemListTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "RuleTeamItemListTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: list ID, team number, item ID.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			RuleTeamItemData data = new RuleTeamItemData();
			data.listID = int.Parse(cells[0]);
			data.teamNO = int.Parse(cells[1]);
			data.itemID = int.Parse(cells[2]);

			List<RuleTeamItemData> list;
			if (!dicData.TryGetValue(data.listID, out list))
				dicData.Add(data.listID, list = new List<RuleTeamItemData>());
			list.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for an unknown list.
	/// </summary>
	public static List<RuleTeamItemData> GetDataList(int listID)
	{
		List<RuleTeamItemData> list = null;
		Inst.dicData.TryGetValue(listID, out list);
		return list;
	}
}
