using System.Collections.Generic;

/// <summary>
/// A player of a tutorial match team and his slot with and without the DH (orders 1-based).
/// </summary>
public class TutorialInGameLineupData
{
	public int teamNo;
	public int PlayerUID;
	public int DHPosition;
	public int DHBattingOrder;
	public int Position;
	public int BattingOrder;

	/// <summary>
	/// A pitcher's slot is a pitching position (P, SP, RP, CP).
	/// </summary>
	public bool IsPitcher(bool isWithDH)
	{
		PlayerPosition pos = (PlayerPosition)(isWithDH ? DHPosition : Position);
		return pos == PlayerPosition.P || pos == PlayerPosition.SP || pos == PlayerPosition.RP || pos == PlayerPosition.CP;
	}
}

/// <summary>
/// The lineups of the tutorial match teams, by team number, in file order.
/// </summary>
public class TutorialInGameLineupTBL : Singleton<TutorialInGameLineupTBL>, ITable
{
	private Dictionary<int, List<TutorialInGameLineupData>> dicData = new Dictionary<int, List<TutorialInGameLineupData>>();

	public override string ToString()
	{
		return string.Format("TutorialInGameLineupTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialInGameLineupTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: team number, player uID, DH position, DH order, position, order.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TutorialInGameLineupData data = new TutorialInGameLineupData();
			int i = 0;
			data.teamNo = int.Parse(cells[i++]);
			data.PlayerUID = int.Parse(cells[i++]);
			data.DHPosition = int.Parse(cells[i++]);
			data.DHBattingOrder = int.Parse(cells[i++]);
			data.Position = int.Parse(cells[i++]);
			data.BattingOrder = int.Parse(cells[i++]);

			List<TutorialInGameLineupData> list;
			if (!dicData.TryGetValue(data.teamNo, out list))
				dicData.Add(data.teamNo, list = new List<TutorialInGameLineupData>());
			list.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a team without a tutorial lineup.
	/// </summary>
	public static List<TutorialInGameLineupData> GetData(int teamNo)
	{
		List<TutorialInGameLineupData> list = null;
		Inst.dicData.TryGetValue(teamNo, out list);
		return list;
	}
}
