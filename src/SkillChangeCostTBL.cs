using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What changing a player skill costs by card kind and enchant.
/// </summary>
public class SkillChangeCostTBL : Singleton<SkillChangeCostTBL>, ITable
{
	private Dictionary<long, SkillChangeCostData> dicData = new Dictionary<long, SkillChangeCostData>();

	public override string ToString()
	{
		return string.Format("SkillChangeCostTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SkillChangeCostTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: card kind, enchant, money cost, cash cost.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			SkillChangeCostData data = new SkillChangeCostData();
			int i = 0;
			data.cardKind = int.Parse(cells[i++]);
			data.enchant = int.Parse(cells[i++]);
			data.skillChangeMoney = long.Parse(cells[i++]);
			data.skillChangeCash = long.Parse(cells[i++]);
			dicData[((long)data.cardKind << 16) | (long)data.enchant] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static SkillChangeCostData GetData(int cardKind, int enchant)
	{
		SkillChangeCostData data = null;
		if (!Inst.dicData.TryGetValue(((long)cardKind << 16) | (long)enchant, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), ((long)cardKind << 16) | (long)enchant);
		return data;
	}
}
