using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What releasing a staff card of a position, kind and grade pays.
/// </summary>
public class StaffReleaseTBL : Singleton<StaffReleaseTBL>, ITable
{
	private Dictionary<long, StaffReleaseData> dicData = new Dictionary<long, StaffReleaseData>();

	public override string ToString()
	{
		return string.Format("StaffReleaseTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffReleaseTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: position, kind, grade, money type (E_GAME_MONEY), value.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffReleaseData data = new StaffReleaseData();
			int i = 0;
			data.position = int.Parse(cells[i++]);
			data.kind = int.Parse(cells[i++]);
			data.grade = int.Parse(cells[i++]);
			data.moneyType = (E_GAME_MONEY)int.Parse(cells[i++]);
			data.moneyValue = long.Parse(cells[i++]);
			dicData[((long)data.position << 32) | ((long)data.kind << 16) | (long)data.grade] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static StaffReleaseData GetData(int position, int kind, int grade)
	{
		StaffReleaseData data = null;
		if (!Inst.dicData.TryGetValue(((long)position << 32) | ((long)kind << 16) | (long)grade, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), ((long)position << 32) | ((long)kind << 16) | (long)grade);
		return data;
	}
}
