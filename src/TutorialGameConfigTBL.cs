using System.Collections.Generic;

/// <summary>
/// The scripted pitches and hits of the tutorial match, by index.
/// </summary>
public class TutorialGameConfigTBL : Singleton<TutorialGameConfigTBL>, ITable
{
	private List<TutorialGameConfingData> lstData = new List<TutorialGameConfingData>();
	private List<int> lstKey = new List<int>();

	public override string ToString()
	{
		return string.Format("TutorialGameConfigTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialGameConfigTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
		lstKey.Clear();
	}

	/// <summary>
	/// Columns: index, hit force, LH value, LR value, pitch arrive x, pitch arrive y, steal delay.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TutorialGameConfingData data = new TutorialGameConfingData();
			int i = 0;
			lstKey.Add(int.Parse(cells[i++]));
			data.hitfroce = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.lhvalue = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.lrvalue = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.pitcharriveX = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.pitcharriveY = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.StealDelay = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for an index without a row.
	/// </summary>
	public static TutorialGameConfingData GetData(int index)
	{
		int i = Inst.lstKey.IndexOf(index);
		return (0 <= i) ? Inst.lstData[i] : null;
	}
}
