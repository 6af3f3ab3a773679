using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The highest stat a staff card of a position, kind and grade reaches.
/// </summary>
public class StaffStatTBL : Singleton<StaffStatTBL>, ITable
{
	private Dictionary<long, StaffStatData> dicData = new Dictionary<long, StaffStatData>();

	public override string ToString()
	{
		return string.Format("StaffStatTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffStatTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: position, kind, grade, last stat.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffStatData data = new StaffStatData();
			int i = 0;
			data.position = int.Parse(cells[i++]);
			data.kind = int.Parse(cells[i++]);
			data.grade = int.Parse(cells[i++]);
			data.lastStat = int.Parse(cells[i++]);
			dicData[((long)data.position << 32) | ((long)data.kind << 16) | (long)data.grade] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static StaffStatData GetData(int position, int kind, int grade)
	{
		StaffStatData data = null;
		if (!Inst.dicData.TryGetValue(((long)position << 32) | ((long)kind << 16) | (long)grade, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), ((long)position << 32) | ((long)kind << 16) | (long)grade);
		return data;
	}

	public static StaffStatData GetData(StaffPosition position, int kind, int grade)
	{
		return GetData((int)position, kind, grade);
	}
}
