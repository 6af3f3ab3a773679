using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How a player card is dressed in a match (PlayerData.partsID).
/// </summary>
public class PlayerPartsTBL : Singleton<PlayerPartsTBL>, ITable
{
	private Dictionary<long, PlayerPartsData> dicData = new Dictionary<long, PlayerPartsData>();

	public override string ToString()
	{
		return string.Format("PlayerPartsTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerPartsTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, body type, scale uID, attack equip, defence equip, pants type, cap type, name texture, gladiator helmet (1), routine ID.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			PlayerPartsData data = new PlayerPartsData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.nBodyType = int.Parse(cells[i++]);
			data.nScaleUID = int.Parse(cells[i++]);
			data.nAtkEquip = System.Array.ConvertAll(cells[i++].Split(','), int.Parse);
			data.nDefEquip = System.Array.ConvertAll(cells[i++].Split(','), int.Parse);
			data.nPantsType = int.Parse(cells[i++]);
			data.nCapType = int.Parse(cells[i++]);
			data.szNameTexture = cells[i++];
			data.isGladiatorHelmet = int.Parse(cells[i++]) == 1;
			data.routineID = int.Parse(cells[i++]);
			dicData[data.uID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static PlayerPartsData GetData(int uID)
	{
		PlayerPartsData data = null;
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}
}
