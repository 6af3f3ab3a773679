using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player option packs: the discounts of each option.
/// </summary>
public class RulePlayerOptionTBL : Singleton<RulePlayerOptionTBL>, ITable
{
	private Dictionary<long, RulePlayerOptionData> dicData = new Dictionary<long, RulePlayerOptionData>();

	public override string ToString()
	{
		return string.Format("RulePlayerOptionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "RulePlayerOptionTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, option type, league sale, division sale, position sale, overall sale.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			RulePlayerOptionData data = new RulePlayerOptionData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.optionType = byte.Parse(cells[i++]);
			data.leagueSale = byte.Parse(cells[i++]);
			data.divisionSale = byte.Parse(cells[i++]);
			data.positionSale = byte.Parse(cells[i++]);
			data.overallSale = byte.Parse(cells[i++]);
			dicData[data.uID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static RulePlayerOptionData GetData(int uID)
	{
		RulePlayerOptionData data = null;
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}
}
