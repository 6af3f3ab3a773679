using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Club occupy war settings (costs, member limits). One row a key: the key's number and its value.
/// </summary>
public class ClubOccupyDefineTBL : Singleton<ClubOccupyDefineTBL>, ITable
{
	private Dictionary<int, int> dicData = new Dictionary<int, int>();

	public override string ToString()
	{
		return string.Format("ClubOccupyDefineTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyDefineTBL");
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
			dicData[int.Parse(cells[0])] = int.Parse(cells[1]);
		reader.Close();
		return true;
	}

	/// <summary>
	/// 0 (logged) for a key without a row.
	/// </summary>
	public static int GetData(ClubOccupyDefine key)
	{
		int value;
		if (!Inst.dicData.TryGetValue((int)key, out value))
			Debug.LogErrorFormat("[TBL] {0} : key({1}) is not exists!", Inst.ToString(), key);
		return value;
	}
}
