using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Team colours (TeamColorData), keyed by colour ID.
/// </summary>
public class TeamColorTBL : Singleton<TeamColorTBL>, ITable
{
	private Dictionary<int, TeamColorData> dicData = new Dictionary<int, TeamColorData>();

	public override string ToString()
	{
		return string.Format("TeamColorTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamColorTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: colour ID, red, green, blue (0..255).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TeamColorData data = new TeamColorData();
			data.color = new Color(int.Parse(cells[1]) / 255f, int.Parse(cells[2]) / 255f, int.Parse(cells[3]) / 255f);
			dicData[int.Parse(cells[0])] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) for an unknown colour.
	/// </summary>
	public static TeamColorData GetData(int colorID)
	{
		TeamColorData data = null;
		if (!Inst.dicData.TryGetValue(colorID, out data))
			Debug.LogErrorFormat("[TBL] {0} : color({1}) is not exists!", Inst.ToString(), colorID);
		return data;
	}
}
