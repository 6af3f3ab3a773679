using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-wide settings (defaults, limits, switches). One row a key: the key's number and its value.
/// </summary>
public class GameCommonTBL : Singleton<GameCommonTBL>, ITable
{
	private Dictionary<int, int> dicData = new Dictionary<int, int>();

	public override string ToString()
	{
		return string.Format("GameCommonTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "GameCommonTBL");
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
	public static int GetData(GameCommonData key)
	{
		int value;
		if (!Inst.dicData.TryGetValue((int)key, out value))
			Debug.LogErrorFormat("[TBL] {0} : key({1}) is not exists!", Inst.ToString(), key);
		return value;
	}
}
