using System.Collections.Generic;

/// <summary>
/// The stadiums of club wars, keyed by uID; a war with an unknown stadium is not valid.
/// </summary>
public class ClubVersusStadiumTBL : Singleton<ClubVersusStadiumTBL>, ITable
{
	private Dictionary<int, ClubVersusStadiumData> dicData = new Dictionary<int, ClubVersusStadiumData>();

	public override string ToString()
	{
		return string.Format("ClubVersusStadiumTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubVersusStadiumTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID (further columns describe the stadium and are not read here).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			dicData[int.Parse(cells[0])] = new ClubVersusStadiumData();
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for an unknown stadium.
	/// </summary>
	public static ClubVersusStadiumData GetData(int uID)
	{
		ClubVersusStadiumData data = null;
		Inst.dicData.TryGetValue(uID, out data);
		return data;
	}
}
