using System.Collections.Generic;

/// <summary>
/// Turn versus rewards by inning result (이닝 결과에 따른 보상). No screen looks rows up yet: each row is kept as its numeric cells, in file order.
/// </summary>
public class TurnVersusInningResultItemTBL : Singleton<TurnVersusInningResultItemTBL>, ITable
{
	private List<int[]> lstData = new List<int[]>();

	public override string ToString()
	{
		return string.Format("TurnVersusInningResultItemTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TurnVersusInningResultItemTBL");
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
