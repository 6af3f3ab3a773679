using System.Collections.Generic;

/// <summary>
/// One item of an equipment set and the set it belongs to.
/// </summary>
public class EquipSetEffectData
{
	public int setID;
	public int itemUID;
}

/// <summary>
/// Equipment set members (셋트 효과), keyed by set and item.
/// </summary>
public class EquipSetEffectTBL : Singleton<EquipSetEffectTBL>, ITable
{
	private Dictionary<long, EquipSetEffectData> dicData = new Dictionary<long, EquipSetEffectData>();

	public override string ToString()
	{
		return string.Format("EquipSetEffectTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "EquipSetEffectTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static long MakeKey(int setID, int itemUID)
	{
		return ((long)setID << 32) | (uint)itemUID;
	}

	/// <summary>
	/// Columns: set ID, item uID.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			EquipSetEffectData data = new EquipSetEffectData();
			data.setID = int.Parse(cells[0]);
			data.itemUID = int.Parse(cells[1]);
			dicData[MakeKey(data.setID, data.itemUID)] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null when the item is not a member of that set.
	/// </summary>
	public static EquipSetEffectData GetData_ItemUID(int setID, int itemUID)
	{
		EquipSetEffectData data = null;
		Inst.dicData.TryGetValue(MakeKey(setID, itemUID), out data);
		return data;
	}
}
