/*
 * Loads one pair of enchant levels per row, in file order, with no key. GetDataList returns the
 * table's own list, so a change made through it stays in the table until Destroy clears it.
 */
using System.Collections.Generic;

/// <summary>
/// Enchant levels given to the cards made at team creation.
/// </summary>
public class TeamCreatePlayerEnchantData
{
	public int basicEnchant;
	public int coreEnchant;
}

public class TeamCreatePlayerEnchantTBL : Singleton<TeamCreatePlayerEnchantTBL>, ITable
{
	private List<TeamCreatePlayerEnchantData> lstData = new List<TeamCreatePlayerEnchantData>();

	public override string ToString()
	{
		return string.Format("TeamCreatePlayerEnchantTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreatePlayerEnchantTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: basic enchant, core enchant.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TeamCreatePlayerEnchantData data = new TeamCreatePlayerEnchantData();
			// A row with fewer than two cells, or a non-numeric cell, throws and stops the load.
			data.basicEnchant = int.Parse(cells[0]);
			data.coreEnchant = int.Parse(cells[1]);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static List<TeamCreatePlayerEnchantData> GetDataList()
	{
		return Inst.lstData;
	}
}
