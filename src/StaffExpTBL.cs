using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Staff exp by position, kind and grade.
/// </summary>
public class StaffExpTBL : Singleton<StaffExpTBL>, ITable
{
	private Dictionary<long, StaffExpData> dicData = new Dictionary<long, StaffExpData>();

	public override string ToString()
	{
		return string.Format("StaffExpTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffExpTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: position, kind, grade, exp to fill, exp given as material.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffExpData data = new StaffExpData();
			int i = 0;
			data.position = int.Parse(cells[i++]);
			data.kind = int.Parse(cells[i++]);
			data.grade = int.Parse(cells[i++]);
			data.exp = int.Parse(cells[i++]);
			data.materialExp = int.Parse(cells[i++]);
			dicData[((long)data.position << 32) | ((long)data.kind << 16) | (long)data.grade] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static StaffExpData GetData(int position, int kind, int grade)
	{
		StaffExpData data = null;
		if (!Inst.dicData.TryGetValue(((long)position << 32) | ((long)kind << 16) | (long)grade, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), ((long)position << 32) | ((long)kind << 16) | (long)grade);
		return data;
	}

	/// <summary>
	/// The lowest grade listed for a position and kind (the grade a new card starts at); 1 when
	/// none is listed.
	/// </summary>
	public static int GetMinGrade(int position, int kind)
	{
		int min = int.MaxValue;
		foreach (StaffExpData data in Inst.dicData.Values)
		{
			if (data.position == position && data.kind == kind && data.grade < min)
				min = data.grade;
		}
		return (min == int.MaxValue) ? 1 : min;
	}
}
