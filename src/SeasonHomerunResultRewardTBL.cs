using System.Collections.Generic;

/// <summary>
/// Season homerun derby rewards by result: per season level, the reward of each round reached and the reward of the winner.
/// </summary>
public class SeasonHomerunResultRewardTBL : Singleton<SeasonHomerunResultRewardTBL>, ITable
{
	private Dictionary<int, SeasonHomerunResultRewards> dicData = new Dictionary<int, SeasonHomerunResultRewards>();

	public override string ToString()
	{
		return string.Format("SeasonHomerunResultRewardTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonHomerunResultRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: season level, round (0 = winner), item, count.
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
			SeasonHomerunResultRewards data;
			if (!dicData.TryGetValue(level, out data))
				dicData.Add(level, data = new SeasonHomerunResultRewards());
			int round = int.Parse(cells[1]);
			ItemUnit item = new ItemUnit(int.Parse(cells[2]), long.Parse(cells[3]));
			if (round == 0)
				data.winnerReward = item;
			else
			{
				while (data.roundRewards.Count < round)
					data.roundRewards.Add(new ItemUnit());
				data.roundRewards[round - 1] = item;
			}
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a season level without rewards.
	/// </summary>
	public static SeasonHomerunResultRewards GetData(int seasonLevel)
	{
		SeasonHomerunResultRewards data = null;
		Inst.dicData.TryGetValue(seasonLevel, out data);
		return data;
	}
}
