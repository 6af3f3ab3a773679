using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Match constants scaled by difficulty (batting zone, ball tracking, fielder reaction). One row a key: the key's number, then one value per GlobalConstLevel (a row with fewer
/// values repeats its last value for the higher levels). SetLevel picks the column GetData reads.
/// </summary>
public class GlobalConstTBL : Singleton<GlobalConstTBL>, ITable
{
	private Dictionary<int, float[]> dicData = new Dictionary<int, float[]>();
	private GlobalConstLevel curLevel = GlobalConstLevel.Normal;

	public static GlobalConstLevel level { get { return Inst.curLevel; } }

	public override string ToString()
	{
		return string.Format("GlobalConstTBL({0},{1})", dicData.Count, curLevel);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "GlobalConstTBL");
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
			float[] values = new float[(int)GlobalConstLevel.Max];
			for (int l = 0; l < values.Length; ++l)
				values[l] = float.Parse(cells[Mathf.Min(l + 1, cells.Length - 1)], System.Globalization.CultureInfo.InvariantCulture);
			dicData[int.Parse(cells[0])] = values;
		}
		reader.Close();
		return true;
	}

	public static void SetLevel(GlobalConstLevel level)
	{
		if (0 <= level && level < GlobalConstLevel.Max)
			Inst.curLevel = level;
	}

	/// <summary>
	/// 0 (logged) for a key without a row.
	/// </summary>
	public static float GetValue(int key)
	{
		float[] values;
		if (!Inst.dicData.TryGetValue(key, out values))
		{
			Debug.LogErrorFormat("[TBL] {0} : key({1}) is not exists!", Inst.ToString(), key);
			return 0.0f;
		}
		return values[(int)Inst.curLevel];
	}

	public static float GetValue(GlobalConstType key)
	{
		return GetValue((int)key);
	}
}
