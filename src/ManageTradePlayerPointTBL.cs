using System.Collections.Generic;

/// <summary>
/// Base player values for trades (트레이드 기존 선수가치). No screen looks rows up yet: each row is kept as its numeric cells, in file order.
/// </summary>
public class ManageTradePlayerPointTBL : Singleton<ManageTradePlayerPointTBL>, ITable
{
	private List<int[]> lstData = new List<int[]>();

	public override string ToString()
	{
		return string.Format("ManageTradePlayerPointTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageTradePlayerPointTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			lstData.Add(System.Array.ConvertAll(cells, int.Parse));
		reader.Close();
		return true;
	}

	public static List<int[]> GetDataList()
	{
		return Inst.lstData;
	}
}
