using System.Collections.Generic;

/// <summary>
/// The staff a new team starts with, grouped by team number.
/// </summary>
public class TeamCreateDefaultStaffTBL : Singleton<TeamCreateDefaultStaffTBL>, ITable
{
	private Dictionary<int, List<TeamCreateDefaultStaffData>> dicData = new Dictionary<int, List<TeamCreateDefaultStaffData>>();

	public override string ToString()
	{
		return string.Format("TeamCreateDefaultStaffTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreateDefaultStaffTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: teamNo, staffID, position, grade, enchant deck, skill 1, skill 2, then up to 14
	/// added stats.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TeamCreateDefaultStaffData data = new TeamCreateDefaultStaffData();
			int i = 0;
			data.teamNo = int.Parse(cells[i++]);
			data.staffID = int.Parse(cells[i++]);
			data.position = int.Parse(cells[i++]);
			data.grade = int.Parse(cells[i++]);
			data.enchantDeck = int.Parse(cells[i++]);
			data.skill_01 = int.Parse(cells[i++]);
			data.skill_02 = int.Parse(cells[i++]);
			for (int s = 0; s < data.addStat.Length && i < cells.Length; ++s)
				data.addStat[s] = int.Parse(cells[i++]);

			List<TeamCreateDefaultStaffData> list;
			if (!dicData.TryGetValue(data.teamNo, out list))
				dicData.Add(data.teamNo, list = new List<TeamCreateDefaultStaffData>());
			list.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// A team without default staff gives null.
	/// </summary>
	public static List<TeamCreateDefaultStaffData> GetData(int teamNo)
	{
		List<TeamCreateDefaultStaffData> list = null;
		Inst.dicData.TryGetValue(teamNo, out list);
		return list;
	}
}
