using System.Collections.Generic;

/// <summary>
/// Price steps of the market (시장 - 대기중인 거래 필터): from a minimum price up, prices move by a
/// unit.
/// </summary>
public class MarketSalePriceRangeTBL : Singleton<MarketSalePriceRangeTBL>, ITable
{
	private List<long[]> lstData = new List<long[]>();

	public override string ToString()
	{
		return string.Format("MarketSalePriceRangeTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MarketSalePriceRangeTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: minimum price, price unit; rows in rising price order.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			lstData.Add(new long[] { long.Parse(cells[0]), long.Parse(cells[1]) });
		reader.Close();
		return true;
	}

	/// <summary>
	/// The unit of the highest range at or below price; 1 when no range applies.
	/// </summary>
	public static int GetPriceUnit(long price)
	{
		long unit = 1;
		foreach (long[] row in Inst.lstData)
		{
			if (row[0] <= price)
				unit = row[1];
		}
		return (int)unit;
	}
}
