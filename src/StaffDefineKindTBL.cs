using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Staff kinds: name and card images of each kind.
/// </summary>
public class StaffDefineKindTBL : Singleton<StaffDefineKindTBL>, ITable
{
	private Dictionary<long, StaffDefineKindData> dicData = new Dictionary<long, StaffDefineKindData>();

	public override string ToString()
	{
		return string.Format("StaffDefineKindTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffDefineKindTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: kind, name string, year icon, main image F/B/S, cover L/S, top bar L/S, effect prefab L/S.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffDefineKindData data = new StaffDefineKindData();
			int i = 0;
			data.kind = int.Parse(cells[i++]);
			data.nameID = int.Parse(cells[i++]);
			data.yearIcon = cells[i++];
			data.mainImg_F = cells[i++];
			data.mainImg_B = cells[i++];
			data.mainImg_S = cells[i++];
			data.coverImg_L = cells[i++];
			data.coverImg_S = cells[i++];
			data.topBarImg_L = cells[i++];
			data.topBarImg_S = cells[i++];
			data.effectPrefabBG_L = cells[i++];
			data.effectPrefabBG_S = cells[i++];
			dicData[data.kind] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static StaffDefineKindData GetData(int kind)
	{
		StaffDefineKindData data = null;
		if (!Inst.dicData.TryGetValue(kind, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), kind);
		return data;
	}
}
