using System.Collections.Generic;

public class MarketFeesData
{
	public int playerID;
	public int feesProport;
}

/// <summary>
/// Market deposit fee rate (시장 - 거래 예치금 수취율) by player.
/// </summary>
public class MarketFeesTBL : Singleton<MarketFeesTBL>, ITable
{
	private Dictionary<int, MarketFeesData> dicData = new Dictionary<int, MarketFeesData>();

	public override string ToString()
	{
		return string.Format("MarketFeesTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MarketFeesTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: player ID, fee percent.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			MarketFeesData data = new MarketFeesData();
			data.playerID = int.Parse(cells[0]);
			data.feesProport = int.Parse(cells[1]);
			dicData[data.playerID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a player without a fee row.
	/// </summary>
	public static MarketFeesData GetData(int playerID)
	{
		MarketFeesData data = null;
		Inst.dicData.TryGetValue(playerID, out data);
		return data;
	}
}
