using System.Collections.Generic;

/// <summary>
/// Market trade charge (시장 - 선수 거래 비용) by card kind: a percent of the price, at least a
/// minimum.
/// </summary>
public class MarketCommonPriceTBL : Singleton<MarketCommonPriceTBL>, ITable
{
	private Dictionary<int, int[]> dicData = new Dictionary<int, int[]>();

	public override string ToString()
	{
		return string.Format("MarketCommonPriceTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MarketCommonPriceTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: card kind, charge percent, minimum charge.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			dicData[int.Parse(cells[0])] = new int[] { int.Parse(cells[1]), int.Parse(cells[2]) };
		reader.Close();
		return true;
	}

	/// <summary>
	/// An unknown kind is charged nothing.
	/// </summary>
	public static long GetChargePrice(int cardKind, long price)
	{
		int[] row;
		if (!Inst.dicData.TryGetValue(cardKind, out row))
			return 0;
		return System.Math.Max(row[1], price * row[0] / 100);
	}
}
