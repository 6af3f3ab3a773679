/*
 * Reads the emblem table once into a dictionary of rows keyed by uID, and GetData reads it back
 * through the shared instance, so Initialize must have run first and Destroy empties it again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Staff emblems.
/// </summary>
public class StaffDefineEmblemTBL : Singleton<StaffDefineEmblemTBL>, ITable
{
	private Dictionary<long, StaffDefineEmblemData> dicData = new Dictionary<long, StaffDefineEmblemData>();

	public override string ToString()
	{
		return string.Format("StaffDefineEmblemTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffDefineEmblemTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, emblem icon.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffDefineEmblemData data = new StaffDefineEmblemData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.emblemIcon = cells[i++];
			// The indexer is used rather than Add, so a repeated uID keeps its last row instead of
			// throwing.
			dicData[data.uID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static StaffDefineEmblemData GetData(int uID)
	{
		StaffDefineEmblemData data = null;
		// The int uID widens to the long key, so it finds rows stored by uID.
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}
}
