using System.Collections.Generic;

/// <summary>
/// Whether the batting guide shows at a season level, and how many times.
/// </summary>
public class SeasonBattingGuideData
{
	public int seasonLevel;
	public bool isDisplay;
	public int displayCount;
}

/// <summary>
/// Batting interface guide of season games (타격 인터페이스), by season level.
/// </summary>
public class SeasonBattingGuideTBL : Singleton<SeasonBattingGuideTBL>, ITable
{
	private Dictionary<int, SeasonBattingGuideData> dicData = new Dictionary<int, SeasonBattingGuideData>();

	public override string ToString()
	{
		return string.Format("SeasonBattingGuideTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonBattingGuideTBL");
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
			SeasonBattingGuideData data = new SeasonBattingGuideData();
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
	public static SeasonBattingGuideData GetData(int seasonLevel)
	{
		SeasonBattingGuideData data = null;
		if (!Inst.dicData.TryGetValue(seasonLevel, out data))
		{
			data = new SeasonBattingGuideData();
			data.seasonLevel = seasonLevel;
		}
		return data;
	}
}
