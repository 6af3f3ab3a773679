using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Body shapes of player models: for each scale ID, the bones it moves and scales.
/// </summary>
public class ScaleDataTBL : Singleton<ScaleDataTBL>, ITable
{
	private Dictionary<int, ScaleData> dicData = new Dictionary<int, ScaleData>();

	public override string ToString()
	{
		return string.Format("ScaleDataTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ScaleDataTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: scale ID, then per bone "name:sx:sy:sz:px:py:pz" entries separated by ','.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			string[] bones = (1 < cells.Length && cells[1].Length > 0) ? cells[1].Split(',') : new string[0];
			ScaleData data = new ScaleData();
			data.szName = new string[bones.Length];
			data.localScale = new Vector3[bones.Length];
			data.localPos = new Vector3[bones.Length];
			for (int b = 0; b < bones.Length; ++b)
			{
				string[] v = bones[b].Split(':');
				data.szName[b] = v[0];
				data.localScale[b] = new Vector3(float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[3], System.Globalization.CultureInfo.InvariantCulture));
				data.localPos[b] = new Vector3(float.Parse(v[4], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[5], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[6], System.Globalization.CultureInfo.InvariantCulture));
			}
			dicData[int.Parse(cells[0])] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a scale ID without a row (the model keeps its shape).
	/// </summary>
	public static ScaleData GetData(int scaleID)
	{
		ScaleData data = null;
		Inst.dicData.TryGetValue(scaleID, out data);
		return data;
	}
}
