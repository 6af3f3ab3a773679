/*
 * Loads the scout option rows into a dictionary keyed by option ID when Initialize runs. Single
 * rows and an ID-sorted list of all rows are served through the singleton instance. Destroy
 * empties the dictionary, so lookups before Initialize or after Destroy find nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scout options (ManageScoutOptionData), keyed by option ID.
/// </summary>
public class ManageScoutOptionTBL : Singleton<ManageScoutOptionTBL>, ITable
{
	private Dictionary<int, ManageScoutOptionData> dicData = new Dictionary<int, ManageScoutOptionData>();

	public override string ToString()
	{
		return string.Format("ManageScoutOptionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageScoutOptionTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns in the order of ManageScoutOptionData's fields.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ManageScoutOptionData data = new ManageScoutOptionData();
			int i = 0;
			// Cells are read by position, so a short row or a non-numeric cell throws out of
			// LoadData.
			data.scoutOptionID = int.Parse(cells[i++]);
			data.scoutOptionType = byte.Parse(cells[i++]);
			data.scoutOptionStringID = int.Parse(cells[i++]);
			data.scoutOptionValue = int.Parse(cells[i++]);
			data.scoutOptionUseCheck = byte.Parse(cells[i++]);
			data.scoutOptionCostGameMoney = int.Parse(cells[i++]);
			data.scoutOptionCostCash = int.Parse(cells[i++]);
			data.scoutOptionToolTipStringID = int.Parse(cells[i++]);
			// Add throws on a repeated option ID, so each ID may appear only once in the file.
			dicData.Add(data.scoutOptionID, data);
		}
		reader.Close();
		return true;
	}

	public static ManageScoutOptionData GetData(int scoutOptionID)
	{
		ManageScoutOptionData data = null;
		// A missing ID logs an error and returns null, so callers must check the result.
		if (!Inst.dicData.TryGetValue(scoutOptionID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), scoutOptionID);
		return data;
	}

	/// <summary>Every option, in ID order.</summary>
	public static List<ManageScoutOptionData> GetDataList()
	{
		// The list is a new copy, so changing it leaves the table as it is. It is sorted because
		// the order in which a dictionary gives its values is not guaranteed.
		List<ManageScoutOptionData> list = new List<ManageScoutOptionData>(Inst.dicData.Values);
		list.Sort((a, b) => a.scoutOptionID.CompareTo(b.scoutOptionID));
		return list;
	}
}
