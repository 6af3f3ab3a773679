using System.Collections.Generic;

/// <summary>
/// The bonus item of the season all-star game, by season level.
/// </summary>
public class SeasonAllStarBonusRewardTBL : Singleton<SeasonAllStarBonusRewardTBL>, ITable
{
	private Dictionary<int, ItemUnit> dicData = new Dictionary<int, ItemUnit>();

	public override string ToString()
	{
		return string.Format("SeasonAllStarBonusRewardTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonAllStarBonusRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: season level, item ID, item count.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			dicData[int.Parse(cells[0])] = new ItemUnit(int.Parse(cells[1]), long.Parse(cells[2]));
		reader.Close();
		return true;
	}

	/// <summary>
	/// A level without a bonus gives an empty (invalid) item, never null.
	/// </summary>
	public static ItemUnit GetData(int seasonLevel)
	{
		ItemUnit item;
		return Inst.dicData.TryGetValue(seasonLevel, out item) ? item : new ItemUnit();
	}
}
