using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Staff enchant decks: the stat a deck adds to players whose enchant is in range.
/// </summary>
public class StaffEnchantDeckTBL : Singleton<StaffEnchantDeckTBL>, ITable
{
	private Dictionary<long, StaffEnchantDeckData> dicData = new Dictionary<long, StaffEnchantDeckData>();

	public override string ToString()
	{
		return string.Format("StaffEnchantDeckTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffEnchantDeckTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, stat type (AddStatType), stat value, min enchant, max enchant.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffEnchantDeckData data = new StaffEnchantDeckData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.statData = new AddStatData((AddStatType)int.Parse(cells[i++]), int.Parse(cells[i++]));
			data.minValue = int.Parse(cells[i++]);
			data.maxValue = int.Parse(cells[i++]);
			dicData[data.uID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static StaffEnchantDeckData GetData(int uID)
	{
		StaffEnchantDeckData data = null;
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}
}
