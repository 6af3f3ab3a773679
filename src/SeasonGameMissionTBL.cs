using System.Collections.Generic;

/// <summary>
/// Season match missions: text and, per mission level, the reward.
/// </summary>
public class SeasonGameMissionTBL : Singleton<SeasonGameMissionTBL>, ITable
{
	private Dictionary<int, SeasonGameMissionData> dicData = new Dictionary<int, SeasonGameMissionData>();

	public override string ToString()
	{
		return string.Format("SeasonGameMissionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonGameMissionTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: mission uID, text string, mission level, reward item, reward count (one row a level).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			int uID = int.Parse(cells[0]);
			SeasonGameMissionData data;
			if (!dicData.TryGetValue(uID, out data))
			{
				data = new SeasonGameMissionData();
				data.uID = uID;
				data.stringID = int.Parse(cells[1]);
				dicData.Add(uID, data);
			}
			SeasonGameMissionData.Level level = new SeasonGameMissionData.Level();
			level.level = int.Parse(cells[2]);
			level.itemID = int.Parse(cells[3]);
			level.itemValue = int.Parse(cells[4]);
			data.levels.Add(level);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for an unknown mission.
	/// </summary>
	public static SeasonGameMissionData GetData(int uID)
	{
		SeasonGameMissionData data = null;
		Inst.dicData.TryGetValue(uID, out data);
		return data;
	}
}
