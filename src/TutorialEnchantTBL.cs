/*
 * Loads the enchant tutorial rows from TBL/TutorialEnchantTBL into one list held by the singleton;
 * Initialize fills it through LoadData, Destroy empties it, and GetData returns that list.
 */
using System.Collections.Generic;

/// <summary>
/// The cards the enchant tutorial hands out.
/// </summary>
public class TutorialEnchantTBL : Singleton<TutorialEnchantTBL>, ITable
{
	private List<TutorialEnchantData> lstData = new List<TutorialEnchantData>();

	public override string ToString()
	{
		return string.Format("TutorialEnchantTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialEnchantTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: player ID, enchant.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TutorialEnchantData data = new TutorialEnchantData();
			int i = 0;
			// A non-numeric or missing cell throws here rather than making LoadData return false.
			data.PlayerID = int.Parse(cells[i++]);
			data.EnchantMaterial = int.Parse(cells[i++]);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static List<TutorialEnchantData> GetData()
	{
		// The live list is returned, so changes by callers alter the table.
		return Inst.lstData;
	}
}
