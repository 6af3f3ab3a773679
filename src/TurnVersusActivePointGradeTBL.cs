using System.Collections.Generic;

/// <summary>
/// Turn versus grades by action point (AP 등급): a grade holds from its minimum point upward.
/// </summary>
public class TurnVersusActivePointGradeTBL : Singleton<TurnVersusActivePointGradeTBL>, ITable
{
	private List<int> lstMinPoint = new List<int>();
	private List<TurnVersusActivePointGrade> lstData = new List<TurnVersusActivePointGrade>();

	public override string ToString()
	{
		return string.Format("TurnVersusActivePointGradeTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TurnVersusActivePointGradeTBL");
	}

	public void Destroy()
	{
		lstMinPoint.Clear();
		lstData.Clear();
	}

	/// <summary>
	/// Columns: minimum point, grade name, main icon, sub icon; rows in rising point order.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			int i = 0;
			lstMinPoint.Add(int.Parse(cells[i++]));
			TurnVersusActivePointGrade data = new TurnVersusActivePointGrade();
			data.GradeName = int.Parse(cells[i++]);
			data.MainGradeIcon = cells[i++];
			data.SubGradeIcon = cells[i++];
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// The highest grade whose minimum is at or below point; null when the table is empty.
	/// </summary>
	public static TurnVersusActivePointGrade GetDataByPoint(int point)
	{
		TurnVersusActivePointGrade ret = null;
		for (int i = 0; i < Inst.lstData.Count; ++i)
		{
			if (i == 0 || Inst.lstMinPoint[i] <= point)
				ret = Inst.lstData[i];
		}
		return ret;
	}
}
