/*
 * Loads uID to emblem ID rows into a dictionary and answers lookups through the singleton;
 * Initialize must run before GetData, and Destroy empties the table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Emblems rewarded for successive occupation.
/// </summary>
public class ClubOccupyEmblemRewardTBL : Singleton<ClubOccupyEmblemRewardTBL>, ITable
{
	private Dictionary<long, ClubOccupyEmblemRewardData> dicData = new Dictionary<long, ClubOccupyEmblemRewardData>();

	public override string ToString()
	{
		return string.Format("ClubOccupyEmblemRewardTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyEmblemRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, emblem ID for successive occupation.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ClubOccupyEmblemRewardData data = new ClubOccupyEmblemRewardData();
			// Columns are read in order through i, so a row needs at least two cells or reading
			// cells[1] throws.
			int i = 0;
			int uID = int.Parse(cells[i++]);
			data.successivOne_EmblemID = int.Parse(cells[i++]);
			// Indexer assignment lets a repeated uID overwrite the earlier row rather than throw.
			dicData[uID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static ClubOccupyEmblemRewardData GetData(int uID)
	{
		ClubOccupyEmblemRewardData data = null;
		// An unknown uID is logged through Unity's error log and still returns null, so callers
		// must check the result.
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}
}
