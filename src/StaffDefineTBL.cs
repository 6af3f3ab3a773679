using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Staff settings, one row a StaffDefine key: the key's number and its value.
/// </summary>
public class StaffDefineTBL : Singleton<StaffDefineTBL>, ITable
{
	private Dictionary<int, float> dicData = new Dictionary<int, float>();

	public override string ToString()
	{
		return string.Format("StaffDefineTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffDefineTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			dicData[int.Parse(cells[0])] = float.Parse(cells[1], System.Globalization.CultureInfo.InvariantCulture);
		reader.Close();
		return true;
	}

	/// <summary>
	/// 0 (logged) for a key without a row.
	/// </summary>
	public static float GetData(StaffDefine type)
	{
		float value;
		if (!Inst.dicData.TryGetValue((int)type, out value))
			Debug.LogErrorFormat("[TBL] {0} : type({1}) is not exists!", Inst.ToString(), type);
		return value;
	}
}
