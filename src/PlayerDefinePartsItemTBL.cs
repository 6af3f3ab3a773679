using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player body part items: the part slot and mesh of each.
/// </summary>
public class PlayerDefinePartsItemTBL : Singleton<PlayerDefinePartsItemTBL>, ITable
{
	private Dictionary<long, PartsItemData> dicData = new Dictionary<long, PartsItemData>();

	public override string ToString()
	{
		return string.Format("PlayerDefinePartsItemTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefinePartsItemTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, part (PlayerEquipParts), mesh.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			PartsItemData data = new PartsItemData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.eType = (PlayerEquipParts)int.Parse(cells[i++]);
			data.szMesh = cells[i++];
			dicData[data.uID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static PartsItemData GetData(int uID)
	{
		PartsItemData data = null;
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}
}
