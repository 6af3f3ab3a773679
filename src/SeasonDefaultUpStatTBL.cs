using System.Collections.Generic;

/// <summary>
/// The stat raise an award gives by main position, by season level (used when the player has no row of his own).
/// </summary>
public class SeasonDefaultUpStatTBL : Singleton<SeasonDefaultUpStatTBL>, ITable
{
	private Dictionary<long, SeasonDefaultUpStatData> dicData = new Dictionary<long, SeasonDefaultUpStatData>();

	public override string ToString()
	{
		return string.Format("SeasonDefaultUpStatTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonDefaultUpStatTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static long MakeKey(int seasonLevel, int position)
	{
		return ((long)seasonLevel << 32) | (uint)position;
	}

	/// <summary>
	/// Columns: season level, position, award level, then the stat raises (PlayerAddStat order).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			SeasonDefaultUpStatData data = new SeasonDefaultUpStatData();
			int seasonLevel = int.Parse(cells[0]);
			int position = int.Parse(cells[1]);
			data.level = int.Parse(cells[2]);
			data.stats = new byte[cells.Length - 3];
			for (int s = 0; s < data.stats.Length; ++s)
				data.stats[s] = byte.Parse(cells[s + 3]);
			dicData[MakeKey(seasonLevel, position)] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null when there is no row.
	/// </summary>
	public static SeasonDefaultUpStatData GetData(int seasonLevel, int position)
	{
		SeasonDefaultUpStatData data = null;
		Inst.dicData.TryGetValue(MakeKey(seasonLevel, position), out data);
		return data;
	}

	public static SeasonDefaultUpStatData GetData(int seasonLevel, PlayerPosition position)
	{
		return GetData(seasonLevel, (int)position);
	}
}
