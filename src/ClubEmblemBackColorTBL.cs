/*
 * Loads the emblem background colour table into a dictionary keyed by uID. Each row turns its
 * three 0–255 channels into a Unity Color. GetData looks up a row and logs an error when it is
 * missing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Club emblem background colours.
/// </summary>
public class ClubEmblemBackColorTBL : Singleton<ClubEmblemBackColorTBL>, ITable
{
	/// <summary>
	/// Keyed by long, so the int uID passed to GetData is widened to long for the lookup.
	/// </summary>
	private Dictionary<long, EmblemBackColorData> dicData = new Dictionary<long, EmblemBackColorData>();

	public override string ToString()
	{
		return string.Format("ClubEmblemBackColorTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemBackColorTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, red, green, blue (0..255).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		// If the file cannot be opened, the method returns false and no rows are added.
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			EmblemBackColorData data = new EmblemBackColorData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			// Each channel is divided by 255, so 255 becomes 1.0 and 128 about 0.502. A
			// non-numeric cell makes int.Parse throw.
			data.color = new Color(int.Parse(cells[i++]) / 255f, int.Parse(cells[i++]) / 255f, int.Parse(cells[i++]) / 255f);
			// A repeated uID overwrites the earlier row.
			dicData[data.uID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static EmblemBackColorData GetData(int uID)
	{
		EmblemBackColorData data = null;
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}
}
