/*
 * Loads the staff switch table from TBL/StaffSwitchTBL into a dictionary keyed by position and
 * kind, and looks rows up by that pair, logging a miss. Initialize fills it, Destroy empties it,
 * and both GetData overloads read it through the singleton instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Staff kind switches and their cost.
/// </summary>
public class StaffSwitchTBL : Singleton<StaffSwitchTBL>, ITable
{
	private Dictionary<long, StaffSwitchData> dicData = new Dictionary<long, StaffSwitchData>();

	public override string ToString()
	{
		return string.Format("StaffSwitchTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffSwitchTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: position, kind, changed kind, active button, string, cost type (E_GAME_MONEY), cost.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffSwitchData data = new StaffSwitchData();
			// Cells are read in column order through i, so a row with fewer than seven cells
			// throws IndexOutOfRangeException.
			int i = 0;
			data.position = int.Parse(cells[i++]);
			data.kind = int.Parse(cells[i++]);
			data.changeKind = int.Parse(cells[i++]);
			data.activeButton = int.Parse(cells[i++]);
			data.stringNum = int.Parse(cells[i++]);
			data.costType = (E_GAME_MONEY)int.Parse(cells[i++]);
			data.cost = long.Parse(cells[i++]);
			// The key has no grade part, so its low 16 bits stay zero: position 1, kind 2 gives
			// 4294967296 + 131072 = 4295098368. A later row with the same position and kind
			// replaces the earlier one.
			dicData[((long)data.position << 32) | ((long)data.kind << 16)] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static StaffSwitchData GetData(int position, int kind)
	{
		StaffSwitchData data = null;
		if (!Inst.dicData.TryGetValue(((long)position << 32) | ((long)kind << 16), out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), ((long)position << 32) | ((long)kind << 16));
		return data;
	}

	/// <summary>
	/// The StaffPosition value is cast to int, so it must equal the position column of the file.
	/// </summary>
	public static StaffSwitchData GetData(StaffPosition position, int kind)
	{
		return GetData((int)position, kind);
	}
}
