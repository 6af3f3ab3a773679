using System.Collections.Generic;

/// <summary>
/// The ID range a market search filter walks for one table (e.g. the player kinds).
/// </summary>
public class MarketSearchData
{
	public string tblName;
	public int minRange;
	public int maxRange;
}

/// <summary>
/// Market search filters (시장 - 시장 검색 필터), keyed by table name.
/// </summary>
public class MarketSearchTBL : Singleton<MarketSearchTBL>, ITable
{
	private Dictionary<string, MarketSearchData> dicData = new Dictionary<string, MarketSearchData>();

	public override string ToString()
	{
		return string.Format("MarketSearchTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MarketSearchTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: table name, minimum ID, maximum ID.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			MarketSearchData data = new MarketSearchData();
			data.tblName = cells[0];
			data.minRange = int.Parse(cells[1]);
			data.maxRange = int.Parse(cells[2]);
			dicData[data.tblName] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a name without a row; callers then use the range 0..0.
	/// </summary>
	public static MarketSearchData GetData(string tblName)
	{
		MarketSearchData data = null;
		Inst.dicData.TryGetValue(tblName, out data);
		return data;
	}
}
