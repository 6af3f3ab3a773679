using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment items (PlayerEquipData), keyed by equip uID (an item's effect value).
/// </summary>
public class EquipListTBL : Singleton<EquipListTBL>, ITable
{
	private Dictionary<int, PlayerEquipData> dicData = new Dictionary<int, PlayerEquipData>();

	public override string ToString()
	{
		return string.Format("EquipListTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "EquipListTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, equip type (EquipType), grade, set ID, transcend item ID, grade icon, added
	/// stats as "type:value" entries separated by ','.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			PlayerEquipData data = new PlayerEquipData();
			int i = 0;
			data.uniqueID = int.Parse(cells[i++]);
			data.equipType = int.Parse(cells[i++]);
			data.grade = int.Parse(cells[i++]);
			data.setID = int.Parse(cells[i++]);
			data.transcendItemID = int.Parse(cells[i++]);
			data.gradeIcon = cells[i++];
			if (i < cells.Length && !string.IsNullOrEmpty(cells[i]))
			{
				string[] entries = cells[i].Split(',');
				data.addStat = new AddStatData[entries.Length];
				for (int e = 0; e < entries.Length; ++e)
				{
					string[] v = entries[e].Split(':');
					data.addStat[e] = new AddStatData((AddStatType)int.Parse(v[0]), int.Parse(v[1]));
				}
			}
			dicData.Add(data.uniqueID, data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) for an unknown equip.
	/// </summary>
	public static PlayerEquipData GetData(int uID)
	{
		PlayerEquipData data = null;
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}

	/// <summary>
	/// True when the equip is of the type of the slot row (0..5) of a player's equipment
	/// (PlayerEquip.Utility.ConvertEquipTypeToIndex, as the row shows it).
	/// </summary>
	public static bool IsMatchType(int slot, int uID)
	{
		PlayerEquipData data = null;
		return Inst.dicData.TryGetValue(uID, out data) && Manage.App.PlayerEquip.Utility.ConvertEquipTypeToIndex(slot, data.isPitcher) == data.enum_EquipType;
	}

	/// <summary>
	/// The equips of a type and grade whose first added stat is statType, in uID order.
	/// </summary>
	public static List<PlayerEquipData> GetDataList(int equipType, int grade, int statType)
	{
		List<PlayerEquipData> list = new List<PlayerEquipData>();
		foreach (PlayerEquipData data in Inst.dicData.Values)
		{
			if (data.equipType == equipType && data.grade == grade && 0 < data.addStat.Length && (int)data.addStat[0].statType == statType)
				list.Add(data);
		}
		list.Sort((a, b) => a.uniqueID.CompareTo(b.uniqueID));
		return list;
	}
}
