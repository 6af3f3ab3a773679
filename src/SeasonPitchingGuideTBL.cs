using System.Collections.Generic;

/// <summary>
/// Whether the pitching guide shows at a season level, and how many times.
/// </summary>
public class SeasonPitchingGuideData
{
	public int seasonLevel;
	public bool isDisplay;
	public int displayCount;
}

/// <summary>
/// Pitching interface guide of season games (투구 인터페이스), by season level.
/// </summary>
public class SeasonPitchingGuideTBL : Singleton<SeasonPitchingGuideTBL>, ITable
{
	private Dictionary<int, SeasonPitchingGuideData> dicData = new Dictionary<int, SeasonPitchingGuideData>();

	public override string ToString()
	{
		return string.Format("SeasonPitchingGuideTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonPitchingGuideTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: season level, display (1 shows), display count.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			SeasonPitchingGuideData data = new SeasonPitchingGuideData();
			data.seasonLevel = int.Parse(cells[0]);
			data.isDisplay = int.Parse(cells[1]) == 1;
			data.displayCount = int.Parse(cells[2]);
			dicData[data.seasonLevel] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// A level without a row gives a guide that is not displayed (never null).
	/// </summary>
	public static SeasonPitchingGuideData GetData(int seasonLevel)
	{
		SeasonPitchingGuideData data = null;
		if (!Inst.dicData.TryGetValue(seasonLevel, out data))
		{
			data = new SeasonPitchingGuideData();
			data.seasonLevel = seasonLevel;
		}
		return data;
	}
}
