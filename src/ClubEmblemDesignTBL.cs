/*
 * Loads emblem icon rows into both a list in file order and a dictionary by uID. GetList hands out
 * the shared list itself, so a caller that changes it changes the table. Destroy clears both
 * collections.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Club emblem icons.
/// </summary>
public class ClubEmblemDesignTBL : Singleton<ClubEmblemDesignTBL>, ITable
{
	/// <summary>
	/// Keyed by long; int uIDs widen implicitly on insert and lookup.
	/// </summary>
	private Dictionary<long, EmblemDesignData> dicData = new Dictionary<long, EmblemDesignData>();
	private List<EmblemDesignData> lstData = new List<EmblemDesignData>();

	public override string ToString()
	{
		return string.Format("ClubEmblemDesignTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemDesignTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		lstData.Clear();
	}

	/// <summary>
	/// Columns: uID, tooltip string, show (1), texture.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			EmblemDesignData data = new EmblemDesignData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.tooltipNO = int.Parse(cells[i++]);
			// Any value other than 1, such as 0 or 2, sets isShow false.
			data.isShow = int.Parse(cells[i++]) == 1;
			data.rescName = cells[i++];
			lstData.Add(data);
			// A repeated uID replaces the dictionary entry, but both rows stay in lstData, so the
			// list can hold more entries than the dictionary.
			dicData[data.uID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static EmblemDesignData GetData(int uID)
	{
		EmblemDesignData data = null;
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}

	public static List<EmblemDesignData> GetList()
	{
		return Inst.lstData;
	}
}
