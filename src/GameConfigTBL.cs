using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Match configuration (contact boxes, strike zone, throws, steals...) by difficulty. One row a key: the key's number, then one value per GameConfigLevel (a row with fewer
/// values repeats its last value for the higher levels). SetLevel picks the column GetData reads.
/// </summary>
public class GameConfigTBL : Singleton<GameConfigTBL>, ITable
{
	private Dictionary<int, float[]> dicData = new Dictionary<int, float[]>();
	private GameConfigLevel curLevel = GameConfigLevel.Normal;

	public static GameConfigLevel level { get { return Inst.curLevel; } }

	public override string ToString()
	{
		return string.Format("GameConfigTBL({0},{1})", dicData.Count, curLevel);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "GameConfigTBL");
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
		{
			float[] values = new float[(int)GameConfigLevel.Max];
			for (int l = 0; l < values.Length; ++l)
				values[l] = float.Parse(cells[Mathf.Min(l + 1, cells.Length - 1)], System.Globalization.CultureInfo.InvariantCulture);
			dicData[int.Parse(cells[0])] = values;
		}
		reader.Close();
		return true;
	}

	public static void SetLevel(GameConfigLevel level)
	{
		if (0 <= level && level < GameConfigLevel.Max)
			Inst.curLevel = level;
	}

	/// <summary>
	/// 0 (logged) for a key without a row.
	/// </summary>
	public static float GetData(int key)
	{
		float[] values;
		if (!Inst.dicData.TryGetValue(key, out values))
		{
			Debug.LogErrorFormat("[TBL] {0} : key({1}) is not exists!", Inst.ToString(), key);
			return 0.0f;
		}
		return values[(int)Inst.curLevel];
	}

	public static float GetData(GameConfigType key)
	{
		return GetData((int)key);
	}
}
