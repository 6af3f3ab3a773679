/*
 * Loads the position table into a dictionary keyed by position number and serves rows and the row
 * count through the shared instance. Initialize has to run before GetData or GetCount return
 * anything, and Destroy empties the dictionary again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Staff positions: name, icon and colour.
/// </summary>
public class StaffDefinePositionTBL : Singleton<StaffDefinePositionTBL>, ITable
{
	private Dictionary<long, StaffDefinePositionData> dicData = new Dictionary<long, StaffDefinePositionData>();

	public override string ToString()
	{
		return string.Format("StaffDefinePositionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffDefinePositionTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: position, name string, icon, silhouette, widget colour ID.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffDefinePositionData data = new StaffDefinePositionData();
			int i = 0;
			data.position = int.Parse(cells[i++]);
			data.nameID = int.Parse(cells[i++]);
			data.iconName = cells[i++];
			data.shihouetteName = cells[i++];
			data.widgetColorID = int.Parse(cells[i++]);
			// A repeated position overwrites the earlier row, so the table holds one row per
			// position.
			dicData[data.position] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static StaffDefinePositionData GetData(int position)
	{
		StaffDefinePositionData data = null;
		// A missing position logs an error and leaves data null.
		if (!Inst.dicData.TryGetValue(position, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), position);
		return data;
	}

	public static int GetCount()
	{
		// Counts the distinct positions loaded, which is 0 before Initialize or after Destroy.
		return Inst.dicData.Count;
	}
}
