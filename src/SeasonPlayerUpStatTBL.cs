using System.Collections.Generic;

/// <summary>
/// The stat raise an award gives one player, by season level.
/// </summary>
public class SeasonPlayerUpStatTBL : Singleton<SeasonPlayerUpStatTBL>, ITable
{
	private Dictionary<long, SeasonPlayerUpStatData> dicData = new Dictionary<long, SeasonPlayerUpStatData>();

	public override string ToString()
	{
		return string.Format("SeasonPlayerUpStatTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonPlayerUpStatTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static long MakeKey(int seasonLevel, int playerID)
	{
		return ((long)seasonLevel << 32) | (uint)playerID;
	}

	/// <summary>
	/// Columns: season level, playerID, award level, then the stat raises (PlayerAddStat order).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			SeasonPlayerUpStatData data = new SeasonPlayerUpStatData();
			int seasonLevel = int.Parse(cells[0]);
			int playerID = int.Parse(cells[1]);
			data.level = int.Parse(cells[2]);
			data.stats = new byte[cells.Length - 3];
			for (int s = 0; s < data.stats.Length; ++s)
				data.stats[s] = byte.Parse(cells[s + 3]);
			dicData[MakeKey(seasonLevel, playerID)] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null when there is no row.
	/// </summary>
	public static SeasonPlayerUpStatData GetData(int seasonLevel, int playerID)
	{
		SeasonPlayerUpStatData data = null;
		Inst.dicData.TryGetValue(MakeKey(seasonLevel, playerID), out data);
		return data;
	}
}
