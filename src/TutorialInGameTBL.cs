using System.Collections.Generic;

/// <summary>
/// How the tutorial match starts for each team: start inning, the two teams (mine, the AI's),
/// their starters (pitcher slot) and conditions.
/// </summary>
public class TutorialInGameTBL : Singleton<TutorialInGameTBL>, ITable
{
	private List<TutorialInGameData> lstData = new List<TutorialInGameData>();
	private List<int> lstKey = new List<int>();

	public override string ToString()
	{
		return string.Format("TutorialInGameTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialInGameTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
		lstKey.Clear();
	}

	/// <summary>
	/// Columns: team number, start inning, my team number, AI team number, my starter, AI
	/// starter, my condition, AI condition (ConditionState).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TutorialInGameData data = new TutorialInGameData();
			int i = 0;
			lstKey.Add(int.Parse(cells[i++]));
			data.StartInning = int.Parse(cells[i++]);
			for (int side = 0; side < 2; ++side)
				data.TeamID[side] = int.Parse(cells[i++]);
			for (int side = 0; side < 2; ++side)
				data.Pitcher[side] = int.Parse(cells[i++]);
			for (int side = 0; side < 2; ++side)
				data.Condition[side] = int.Parse(cells[i++]);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a team without a row.
	/// </summary>
	public static TutorialInGameData GetData(int teamNo)
	{
		int i = Inst.lstKey.IndexOf(teamNo);
		return (0 <= i) ? Inst.lstData[i] : null;
	}
}
