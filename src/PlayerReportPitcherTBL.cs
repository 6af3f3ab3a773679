using System.Collections.Generic;

/// <summary>
/// How a pitcher picks his pitches and courses: a weight per pitch slot and per course.
/// </summary>
public class PlayerReportPitcherTBL : Singleton<PlayerReportPitcherTBL>, ITable
{
	private Dictionary<int, PlayerReportPitcherData> dicData = new Dictionary<int, PlayerReportPitcherData>();

	public override string ToString()
	{
		return string.Format("PlayerReportPitcherTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerReportPitcherTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static PlayerReportPitcherData MakeData()
	{
		PlayerReportPitcherData data = new PlayerReportPitcherData();
		data.pitchWeight = new int[(int)PitchType.Max];
		data.courseWeight = new int[(int)PitchCourse.Max];
		return data;
	}

	/// <summary>
	/// Columns: report ID, one weight per pitch slot (PitchType order), one weight per course
	/// (PitchCourse order).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			PlayerReportPitcherData data = MakeData();
			int i = 1;
			for (int p = 0; p < data.pitchWeight.Length && i < cells.Length; ++p)
				data.pitchWeight[p] = int.Parse(cells[i++]);
			for (int c = 0; c < data.courseWeight.Length && i < cells.Length; ++c)
				data.courseWeight[c] = int.Parse(cells[i++]);
			dicData[int.Parse(cells[0])] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// A pitcher without a report picks every pitch and course alike (weights 1), never null.
	/// </summary>
	public static PlayerReportPitcherData GetData(int reportID)
	{
		PlayerReportPitcherData data = null;
		if (!Inst.dicData.TryGetValue(reportID, out data))
		{
			data = MakeData();
			for (int p = 0; p < data.pitchWeight.Length; ++p)
				data.pitchWeight[p] = 1;
			for (int c = 0; c < data.courseWeight.Length; ++c)
				data.courseWeight[c] = 1;
		}
		return data;
	}
}
