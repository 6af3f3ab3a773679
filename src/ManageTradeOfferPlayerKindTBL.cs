using System.Collections.Generic;

/// <summary>
/// Trade offer values by player kind (트레이드 제안 종류별 수치). No screen looks rows up yet: each row is kept as its numeric cells, in file order.
/// </summary>
public class ManageTradeOfferPlayerKindTBL : Singleton<ManageTradeOfferPlayerKindTBL>, ITable
{
	private List<int[]> lstData = new List<int[]>();

	public override string ToString()
	{
		return string.Format("ManageTradeOfferPlayerKindTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageTradeOfferPlayerKindTBL");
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
