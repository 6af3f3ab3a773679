using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Penalties of a player out of his position (percent). One row a key: the key's number and its value.
/// </summary>
public class PlayerDefinePositionPenaltyTBL : Singleton<PlayerDefinePositionPenaltyTBL>, ITable
{
	private Dictionary<int, float> dicData = new Dictionary<int, float>();

	public override string ToString()
	{
		return string.Format("PlayerDefinePositionPenaltyTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefinePositionPenaltyTBL");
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
	public static float GetData(PositionPenaltyType key)
	{
		float value;
		if (!Inst.dicData.TryGetValue((int)key, out value))
			Debug.LogErrorFormat("[TBL] {0} : key({1}) is not exists!", Inst.ToString(), key);
		return value;
	}
}
