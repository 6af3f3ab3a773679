using System.Collections.Generic;

/// <summary>
/// Cash cost of opening a training slot (트레이닝 슬롯 확장), one row a slot in opening order.
/// </summary>
public class TrainingOpenCostTBL : Singleton<TrainingOpenCostTBL>, ITable
{
	private List<int> lstData = new List<int>();

	public override string ToString()
	{
		return string.Format("TrainingOpenCostTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TrainingOpenCostTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: slot index, cash cost.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			lstData.Add(int.Parse(cells[1]));
		reader.Close();
		return true;
	}

	/// <summary>
	/// The cost of the first slot to open; 0 when the table is empty.
	/// </summary>
	public int GetStartCost()
	{
		return (0 < lstData.Count) ? lstData[0] : 0;
	}
}
