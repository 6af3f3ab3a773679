using System.Collections.Generic;

/// <summary>
/// Season missions (SeasonMissionData), keyed by uID.
/// </summary>
public class SeasonMissionTBL : Singleton<SeasonMissionTBL>, ITable
{
	private Dictionary<int, SeasonMissionData> dicData = new Dictionary<int, SeasonMissionData>();

	public override string ToString()
	{
		return string.Format("SeasonMissionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonMissionTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, group, text string, reward item, reward count, then the goal value the text
	/// shows.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			SeasonMissionData data = new SeasonMissionData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.group = int.Parse(cells[i++]);
			data.stringID = int.Parse(cells[i++]);
			data.reward = new ItemUnit(int.Parse(cells[i++]), long.Parse(cells[i++]));
			data.goals = (i < cells.Length) ? int.Parse(cells[i++]) : 0;
			dicData[data.uID] = data;
		}
		reader.Close();
		return true;
	}

	public static Dictionary<int, SeasonMissionData> GetDataList()
	{
		return Inst.dicData;
	}
}
