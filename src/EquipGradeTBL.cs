/*
 * Loads the equipment grade table into a dictionary keyed by grade number and returns rows by
 * grade, logging an error when a grade has no row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment grades.
/// </summary>
public class EquipGradeTBL : Singleton<EquipGradeTBL>, ITable
{
	/// <summary>
	/// Keyed by long; GetData's int grade widens implicitly for the lookup.
	/// </summary>
	private Dictionary<long, EquipGradeData> dicData = new Dictionary<long, EquipGradeData>();

	public override string ToString()
	{
		return string.Format("EquipGradeTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "EquipGradeTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: grade, name, icon, next grade.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			EquipGradeData data = new EquipGradeData();
			int i = 0;
			// int.Parse throws on a malformed number cell, which aborts the load instead of
			// returning false.
			data.gradeNo = int.Parse(cells[i++]);
			data.gradeName = cells[i++];
			data.gradeIcon = cells[i++];
			data.gradeEquipNext = int.Parse(cells[i++]);
			// A repeated grade number overwrites the earlier row rather than throwing.
			dicData[data.gradeNo] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static EquipGradeData GetData(int grade)
	{
		EquipGradeData data = null;
		if (!Inst.dicData.TryGetValue(grade, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), grade);
		return data;
	}
}
