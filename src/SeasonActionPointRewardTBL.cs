using System.Collections.Generic;

/// <summary>
/// Season rewards for action points: per season level, the steps (points needed and item).
/// </summary>
public class SeasonActionPointRewardTBL : Singleton<SeasonActionPointRewardTBL>, ITable
{
	private Dictionary<int, SeasonActionPointRewardData> dicData = new Dictionary<int, SeasonActionPointRewardData>();

	public override string ToString()
	{
		return string.Format("SeasonActionPointRewardTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonActionPointRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: season level, action points, item, count (one row a step, in rising points).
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
			SeasonActionPointRewardData data;
			if (!dicData.TryGetValue(level, out data))
				dicData.Add(level, data = new SeasonActionPointRewardData());
			SeasonActionPointRewardData.Step step = new SeasonActionPointRewardData.Step();
			step.actionPoint = int.Parse(cells[1]);
			step.rewardItem = new ItemUnit(int.Parse(cells[2]), long.Parse(cells[3]));
			data.steps.Add(step);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a season level without rewards.
	/// </summary>
	public static SeasonActionPointRewardData GetData(int seasonLevel)
	{
		SeasonActionPointRewardData data = null;
		Inst.dicData.TryGetValue(seasonLevel, out data);
		return data;
	}
}
