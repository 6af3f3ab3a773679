using System.Collections.Generic;

/// <summary>
/// Match situations the AI and the in-game directions test: score trend and difference, runners,
/// outs and count (-1 in a column means any).
/// </summary>
public class AISituationTBL : Singleton<AISituationTBL>, ITable
{
	/// <summary>
	/// Score trend of the batting team: tied, ahead, behind (the values GameManager passes), or any.
	/// </summary>
	public enum ScoreType
	{
		Any = -1,
		Tie = 0,
		Lead = 1,
		Behind = 2,
	}

	private Dictionary<int, Match.AISituationData> dicData = new Dictionary<int, Match.AISituationData>();

	public override string ToString()
	{
		return string.Format("AISituationTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "AISituationTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: situation ID, score type, score difference min, max, runner state
	/// (BaseRunnerState, -1 any), outs, strikes, balls.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			Match.AISituationData data = new Match.AISituationData();
			int i = 0;
			int situationID = int.Parse(cells[i++]);
			data.scoreType = (ScoreType)int.Parse(cells[i++]);
			data.scoreUnitMin = int.Parse(cells[i++]);
			data.scoreUnitMax = int.Parse(cells[i++]);
			data.runnerState = (BaseRunnerState)int.Parse(cells[i++]);
			data.outCount = int.Parse(cells[i++]);
			data.strikeCount = int.Parse(cells[i++]);
			data.ballCount = int.Parse(cells[i++]);
			dicData[situationID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for an unknown situation.
	/// </summary>
	public static Match.AISituationData GetData(int situationID)
	{
		Match.AISituationData data = null;
		Inst.dicData.TryGetValue(situationID, out data);
		return data;
	}
}
