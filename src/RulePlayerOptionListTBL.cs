using System.Collections.Generic;

/// <summary>
/// The filter choices of each player option type (league, division, position, overall ...).
/// </summary>
public class RulePlayerOptionListTBL : Singleton<RulePlayerOptionListTBL>, ITable
{
	private Dictionary<byte, RulePlayerOptionListData> dicData = new Dictionary<byte, RulePlayerOptionListData>();

	public override string ToString()
	{
		return string.Format("RulePlayerOptionListTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "RulePlayerOptionListTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: option type, filter type, option index, value 1, value 2, string ID, cost, real
	/// cost. Rows of one option type make its filter list, in file order.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			int i = 0;
			byte type = byte.Parse(cells[i++]);
			RulePlayerOptionListData data;
			if (!dicData.TryGetValue(type, out data))
			{
				data = new RulePlayerOptionListData();
				data.optionType = type;
				dicData.Add(type, data);
			}

			RulePlayerOptionListData.OptionFilterInfo info = new RulePlayerOptionListData.OptionFilterInfo();
			info.filterType = int.Parse(cells[i++]);
			info.optionIndex = byte.Parse(cells[i++]);
			info.optionValue1 = int.Parse(cells[i++]);
			info.optionValue2 = int.Parse(cells[i++]);
			info.optionStringID = int.Parse(cells[i++]);
			info.optionCost = long.Parse(cells[i++]);
			info.optionRealCost = long.Parse(cells[i++]);
			data.filterInfoList.Add(info);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a type without rows.
	/// </summary>
	public static RulePlayerOptionListData GetData(byte optionType)
	{
		RulePlayerOptionListData data = null;
		Inst.dicData.TryGetValue(optionType, out data);
		return data;
	}
}
