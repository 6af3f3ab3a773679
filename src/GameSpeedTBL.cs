using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Play speeds of versus, auto and manual play. One row a key: the key's number and its value.
/// </summary>
public class GameSpeedTBL : Singleton<GameSpeedTBL>, ITable
{
	private Dictionary<int, float> dicData = new Dictionary<int, float>();

	public override string ToString()
	{
		return string.Format("GameSpeedTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "GameSpeedTBL");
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
	public static float GetData(GameSpeedType key)
	{
		float value;
		if (!Inst.dicData.TryGetValue((int)key, out value))
			Debug.LogErrorFormat("[TBL] {0} : key({1}) is not exists!", Inst.ToString(), key);
		return value;
	}
}
