/*
 * Loads field index to name string rows into a dictionary and answers lookups through the
 * singleton; Initialize must run first, and Destroy empties the table. GetData logs an error and
 * returns null for an unknown index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Default names of the occupy war fields.
/// </summary>
public class ClubOccupyDefaultNameTBL : Singleton<ClubOccupyDefaultNameTBL>, ITable
{
	/// <summary>
	/// Keys are long; int field indices widen implicitly.
	/// </summary>
	private Dictionary<long, ClubOccupyDefaultNameData> dicData = new Dictionary<long, ClubOccupyDefaultNameData>();

	public override string ToString()
	{
		return string.Format("ClubOccupyDefaultNameTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyDefaultNameTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: field index, name string.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ClubOccupyDefaultNameData data = new ClubOccupyDefaultNameData();
			int i = 0;
			// int.Parse throws on a blank or non-numeric cell, which aborts the whole load.
			int fieldIdx = int.Parse(cells[i++]);
			data.nameID = int.Parse(cells[i++]);
			// A repeated field index keeps the last row's name.
			dicData[fieldIdx] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static ClubOccupyDefaultNameData GetData(int fieldIdx)
	{
		ClubOccupyDefaultNameData data = null;
		if (!Inst.dicData.TryGetValue(fieldIdx, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), fieldIdx);
		return data;
	}
}
