using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What releasing an equipment of a grade costs.
/// </summary>
public class EquipGradeRelieveTBL : Singleton<EquipGradeRelieveTBL>, ITable
{
	private Dictionary<long, EquipGradeRelieveData> dicData = new Dictionary<long, EquipGradeRelieveData>();

	public override string ToString()
	{
		return string.Format("EquipGradeRelieveTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "EquipGradeRelieveTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: grade, cost type, cost value.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			EquipGradeRelieveData data = new EquipGradeRelieveData();
			int i = 0;
			data.grade = int.Parse(cells[i++]);
			data.gradeRelieveCostType = int.Parse(cells[i++]);
			data.gradeRelieveCostValue = int.Parse(cells[i++]);
			dicData[data.grade] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static EquipGradeRelieveData GetData(int grade)
	{
		EquipGradeRelieveData data = null;
		if (!Inst.dicData.TryGetValue(grade, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), grade);
		return data;
	}
}
