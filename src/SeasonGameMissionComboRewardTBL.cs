using System.Collections.Generic;

/// <summary>
/// Season match mission combo rewards: per season level, the combo steps in rising order and their items.
/// </summary>
public class SeasonGameMissionComboRewardTBL : Singleton<SeasonGameMissionComboRewardTBL>, ITable
{
	private Dictionary<int, List<SeasonGameMissionComboRewardData>> dicData = new Dictionary<int, List<SeasonGameMissionComboRewardData>>();

	public override string ToString()
	{
		return string.Format("SeasonGameMissionComboRewardTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonGameMissionComboRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: season level, combo count, item, count (rows of one combo add items to it).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			int level = int.Parse(cells[0]);
			int combo = int.Parse(cells[1]);
			List<SeasonGameMissionComboRewardData> list;
			if (!dicData.TryGetValue(level, out list))
				dicData.Add(level, list = new List<SeasonGameMissionComboRewardData>());
			SeasonGameMissionComboRewardData data = list.Find(d => d.missionCombo == combo);
			if (data == null)
			{
				data = new SeasonGameMissionComboRewardData();
				data.missionCombo = combo;
				list.Add(data);
			}
			data.rewardItems.Add(new ItemUnit(int.Parse(cells[2]), long.Parse(cells[3])));
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a season level without combo rewards.
	/// </summary>
	public static List<SeasonGameMissionComboRewardData> GetMissionRewards(int seasonLevel)
	{
		List<SeasonGameMissionComboRewardData> list = null;
		Inst.dicData.TryGetValue(seasonLevel, out list);
		return list;
	}
}
