using System.Collections.Generic;

/// <summary>
/// Season homerun derby rewards by homerun count: per season level, the steps (count and item).
/// </summary>
public class SeasonHomerunNumberRewardTBL : Singleton<SeasonHomerunNumberRewardTBL>, ITable
{
	private Dictionary<int, SeasonHomerunNumberRewards> dicData = new Dictionary<int, SeasonHomerunNumberRewards>();

	public override string ToString()
	{
		return string.Format("SeasonHomerunNumberRewardTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonHomerunNumberRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: season level, homerun count, item, count (one row a step, in rising homerun count).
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
			SeasonHomerunNumberRewards data;
			if (!dicData.TryGetValue(level, out data))
				dicData.Add(level, data = new SeasonHomerunNumberRewards());
			SeasonHomerunNumberRewards.RewardStep step = new SeasonHomerunNumberRewards.RewardStep();
			step.number = int.Parse(cells[1]);
			step.itemID = int.Parse(cells[2]);
			step.itemValue = int.Parse(cells[3]);
			data.rewards.Add(step);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a season level without rewards.
	/// </summary>
	public static SeasonHomerunNumberRewards GetData(int seasonLevel)
	{
		SeasonHomerunNumberRewards data = null;
		Inst.dicData.TryGetValue(seasonLevel, out data);
		return data;
	}
}
