using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Match rules (stamina, gauges, conditions, recovery) by difficulty. One row a key: the key's number, then one value per GameRuleLevel (a row with fewer
/// values repeats its last value for the higher levels). SetLevel picks the column GetData reads.
/// </summary>
public class GameRuleTBL : Singleton<GameRuleTBL>, ITable
{
	private Dictionary<int, float[]> dicData = new Dictionary<int, float[]>();
	private GameRuleLevel curLevel = GameRuleLevel.Normal;

	public static GameRuleLevel level { get { return Inst.curLevel; } }

	public override string ToString()
	{
		return string.Format("GameRuleTBL({0},{1})", dicData.Count, curLevel);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "GameRuleTBL");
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
			float[] values = new float[(int)GameRuleLevel.Max];
			for (int l = 0; l < values.Length; ++l)
				values[l] = float.Parse(cells[Mathf.Min(l + 1, cells.Length - 1)], System.Globalization.CultureInfo.InvariantCulture);
			dicData[int.Parse(cells[0])] = values;
		}
		reader.Close();
		return true;
	}

	public static void SetLevel(GameRuleLevel level)
	{
		if (0 <= level && level < GameRuleLevel.Max)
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

	public static float GetData(GameRuleData key)
	{
		return GetData((int)key);
	}
}
