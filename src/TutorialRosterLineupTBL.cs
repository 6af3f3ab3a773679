using System.Collections.Generic;

/// <summary>
/// The lineups the roster tutorial sets up, by step.
/// </summary>
public class TutorialRosterLineupTBL : Singleton<TutorialRosterLineupTBL>, ITable
{
	private List<TutorialRosterLineupData> lstData = new List<TutorialRosterLineupData>();
	private List<int> lstKey = new List<int>();

	public override string ToString()
	{
		return string.Format("TutorialRosterLineupTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialRosterLineupTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
		lstKey.Clear();
	}

	/// <summary>
	/// Columns: step, player uID, DH position, DH order.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TutorialRosterLineupData data = new TutorialRosterLineupData();
			int i = 0;
			lstKey.Add(int.Parse(cells[i++]));
			data.PlayerUID = int.Parse(cells[i++]);
			data.DHPosition = (PlayerPosition)int.Parse(cells[i++]);
			data.DHBattingOrder = int.Parse(cells[i++]);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// The rows of one step, in file order.
	/// </summary>
	public static List<TutorialRosterLineupData> GetData(int step)
	{
		List<TutorialRosterLineupData> list = new List<TutorialRosterLineupData>();
		for (int i = 0; i < Inst.lstData.Count; ++i)
		{
			if (Inst.lstKey[i] == step)
				list.Add(Inst.lstData[i]);
		}
		return list;
	}
}
