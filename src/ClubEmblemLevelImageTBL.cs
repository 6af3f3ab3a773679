using System.Collections.Generic;

/// <summary>
/// The emblem frame image of a club level.
/// </summary>
public class ClubEmblemLevelImageTBL : Singleton<ClubEmblemLevelImageTBL>, ITable
{
	private Dictionary<int, string> dicData = new Dictionary<int, string>();

	public override string ToString()
	{
		return string.Format("ClubEmblemLevelImageTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemLevelImageTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: level, image name.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			dicData[int.Parse(cells[0])] = cells[1];
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a level without an image.
	/// </summary>
	public static string GetData(int rank)
	{
		string colorID;
		Inst.dicData.TryGetValue(rank, out colorID);
		return colorID;
	}
}
