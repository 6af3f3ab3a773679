using System.Collections.Generic;

/// <summary>
/// How a team overall is shown: the colour of each overall range.
/// </summary>
public class TeamOVRShowTBL : Singleton<TeamOVRShowTBL>, ITable
{
	private List<TeamOVRShowData> lstData = new List<TeamOVRShowData>();

	public override string ToString()
	{
		return string.Format("TeamOVRShowTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamOVRShowTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: uID, min overall, max overall, colour ID.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TeamOVRShowData data = new TeamOVRShowData();
			data.uID = int.Parse(cells[0]);
			data.ovrMin = int.Parse(cells[1]);
			data.ovrMax = int.Parse(cells[2]);
			data.colorID = int.Parse(cells[3]);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// The range holding ovr; null when none does.
	/// </summary>
	public static TeamOVRShowData GetData(int ovr)
	{
		return Inst.lstData.Find(d => d.ovrMin <= ovr && ovr <= d.ovrMax);
	}
}
