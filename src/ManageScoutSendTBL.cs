using System.Collections.Generic;

/// <summary>
/// Scout sending costs and times (관리 - 스카우트 파견). No screen looks rows up yet: each row is kept as its numeric cells, in file order.
/// </summary>
public class ManageScoutSendTBL : Singleton<ManageScoutSendTBL>, ITable
{
	private List<int[]> lstData = new List<int[]>();

	public override string ToString()
	{
		return string.Format("ManageScoutSendTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageScoutSendTBL");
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
