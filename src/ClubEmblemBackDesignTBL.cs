/*
 * Loads the emblem background design table, which holds a texture resource name for each uID, into
 * a dictionary. GetData looks up a row and logs an error when it is missing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Club emblem background designs.
/// </summary>
public class ClubEmblemBackDesignTBL : Singleton<ClubEmblemBackDesignTBL>, ITable
{
	/// <summary>
	/// Keyed by long, so the int uID passed to GetData is widened to long for the lookup.
	/// </summary>
	private Dictionary<long, EmblemBackDesignData> dicData = new Dictionary<long, EmblemBackDesignData>();

	public override string ToString()
	{
		return string.Format("ClubEmblemBackDesignTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemBackDesignTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, texture.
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
			EmblemBackDesignData data = new EmblemBackDesignData();
			int i = 0;
			// A non-numeric uID cell makes int.Parse throw.
			data.uID = int.Parse(cells[i++]);
			// The texture name is stored as read, with no trimming or check.
			data.rescName = cells[i++];
			// A repeated uID overwrites the earlier row.
			dicData[data.uID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static EmblemBackDesignData GetData(int uID)
	{
		EmblemBackDesignData data = null;
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}
}
