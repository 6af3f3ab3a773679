using System.Collections.Generic;

/// <summary>
/// The emblem line colour (ContentsColorTBL ID) of a club's rank.
/// </summary>
public class ClubEmblemRankColorTBL : Singleton<ClubEmblemRankColorTBL>, ITable
{
	private Dictionary<int, int> dicData = new Dictionary<int, int>();

	public override string ToString()
	{
		return string.Format("ClubEmblemRankColorTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemRankColorTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: rank, colour ID.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			dicData[int.Parse(cells[0])] = int.Parse(cells[1]);
		reader.Close();
		return true;
	}

	public static bool IsData(int rank)
	{
		return Inst.dicData.ContainsKey(rank);
	}

	/// <summary>
	/// 0 for a rank without a colour.
	/// </summary>
	public static int GetData(int rank)
	{
		int colorID;
		Inst.dicData.TryGetValue(rank, out colorID);
		return colorID;
	}
}
