using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One equipment set: its name, description, grade, colour, and what wearing 2, 3 ... pieces
/// adds (setDatas, in rising piece count).
/// </summary>
public class EquipSetData
{
	public int					uID;
	public int					nameNO;
	public int					descNO;
	public int					equupGrade;
	public int					colorID;
	public List<EquipSetUnit>	setDatas = new List<EquipSetUnit>();

	/// <summary>
	/// Null for an index outside setDatas.
	/// </summary>
	public EquipSetUnit GetData(int index)
	{
		return (0 <= index && index < setDatas.Count) ? setDatas[index] : null;
	}
}

/// <summary>
/// Equipment sets, keyed by set ID.
/// </summary>
public class EquipSetTBL : Singleton<EquipSetTBL>, ITable
{
	private Dictionary<int, EquipSetData> dicData = new Dictionary<int, EquipSetData>();
	private List<EquipSetData> lstData = new List<EquipSetData>();
	private int maxCount;

	public override string ToString()
	{
		return string.Format("EquipSetTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "EquipSetTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		lstData.Clear();
		maxCount = 0;
	}

	/// <summary>
	/// Columns: set ID, name string, description string, grade, colour ID, then one
	/// "count:statType:value" cell per set step. Each step also keeps the stats of the steps up
	/// to it (accAddStats).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			EquipSetData data = new EquipSetData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.nameNO = int.Parse(cells[i++]);
			data.descNO = int.Parse(cells[i++]);
			data.equupGrade = int.Parse(cells[i++]);
			data.colorID = int.Parse(cells[i++]);
			for (; i < cells.Length; ++i)
			{
				if (string.IsNullOrEmpty(cells[i]))
					continue;
				string[] v = cells[i].Split(':');
				EquipSetUnit unit = new EquipSetUnit(int.Parse(v[0]), new AddStatData((AddStatType)int.Parse(v[1]), int.Parse(v[2])));
				foreach (EquipSetUnit prev in data.setDatas)
					unit.accAddStats.Add(prev.addStats);
				unit.accAddStats.Add(unit.addStats);
				data.setDatas.Add(unit);
				maxCount = Mathf.Max(maxCount, unit.setCount);
			}
			dicData.Add(data.uID, data);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for set 0 or an unknown set.
	/// </summary>
	public static EquipSetData GetData(int setID)
	{
		EquipSetData data = null;
		if (setID != 0 && !Inst.dicData.TryGetValue(setID, out data))
			Debug.LogErrorFormat("[TBL] {0} : set({1}) is not exists!", Inst.ToString(), setID);
		return data;
	}

	public static List<EquipSetData> GetSetDatas()
	{
		return Inst.lstData;
	}

	/// <summary>
	/// The most pieces any set counts.
	/// </summary>
	public static int GetSetMaxCount()
	{
		return Inst.maxCount;
	}

	/// <summary>
	/// The highest step of the set reached with setCount pieces; null below the first step.
	/// </summary>
	public static EquipSetUnit GetSetUnit(int setID, int setCount)
	{
		EquipSetData data = null;
		if (!Inst.dicData.TryGetValue(setID, out data))
			return null;

		EquipSetUnit ret = null;
		foreach (EquipSetUnit unit in data.setDatas)
		{
			if (unit.setCount <= setCount)
				ret = unit;
		}
		return ret;
	}
}
