/*
 * Loads the emblem background skin table into a dictionary keyed by uID and answers lookups
 * through the singleton; Initialize must run before GetData, and Destroy empties the table.
 */
using System.Collections.Generic;

/// <summary>
/// Background skins of club emblems, uID 1..length.
/// </summary>
public class ClubEmblemBackSkinTBL : Singleton<ClubEmblemBackSkinTBL>, ITable
{
	private Dictionary<int, EmblemBackSkinData> dicData = new Dictionary<int, EmblemBackSkinData>();

	public int length { get { return dicData.Count; } }

	public override string ToString()
	{
		return string.Format("ClubEmblemBackSkinTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemBackSkinTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, texture name.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			EmblemBackSkinData data = new EmblemBackSkinData();
			data.uID = int.Parse(cells[0]);
			data.rescName = cells[1];
			// Add throws on a repeated uID, so a duplicate row stops the load with an exception
			// instead of overwriting the earlier row.
			dicData.Add(data.uID, data);
		}
		reader.Close();
		return true;
	}

	public static EmblemBackSkinData GetData(int uID)
	{
		EmblemBackSkinData data = null;
		// A missing uID leaves data null, so callers get null without any log.
		Inst.dicData.TryGetValue(uID, out data);
		return data;
	}
}
