using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A default player of a new team, with its lineup slot with and without the DH (1-based order).
/// </summary>
public class TeamCreatePlayerData
{
	public int teamNo;
	public int playeruID;
	public int withDHPosition;
	public int withDHBattingOrder;
	public int withoutDHPosition;
	public int withoutDHBattingOrder;
}

/// <summary>
/// The cards a new team starts with, grouped by team number.
/// </summary>
public class TeamCreatePlayerDefaultTBL : Singleton<TeamCreatePlayerDefaultTBL>, ITable
{
	private Dictionary<int, List<TeamCreatePlayerData>> dicData = new Dictionary<int, List<TeamCreatePlayerData>>();

	public override string ToString()
	{
		return string.Format("TeamCreatePlayerDefaultTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreatePlayerDefaultTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: teamNo, player uID, DH position, DH order, no-DH position, no-DH order.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TeamCreatePlayerData data = new TeamCreatePlayerData();
			int i = 0;
			data.teamNo = int.Parse(cells[i++]);
			data.playeruID = int.Parse(cells[i++]);
			data.withDHPosition = int.Parse(cells[i++]);
			data.withDHBattingOrder = int.Parse(cells[i++]);
			data.withoutDHPosition = int.Parse(cells[i++]);
			data.withoutDHBattingOrder = int.Parse(cells[i++]);

			List<TeamCreatePlayerData> list;
			if (!dicData.TryGetValue(data.teamNo, out list))
				dicData.Add(data.teamNo, list = new List<TeamCreatePlayerData>());
			list.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// An unknown team gives an empty list.
	/// </summary>
	public static List<TeamCreatePlayerData> GetTeamNationData(int teamNo)
	{
		List<TeamCreatePlayerData> list;
		if (!Inst.dicData.TryGetValue(teamNo, out list))
		{
			Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Inst.ToString(), teamNo);
			return new List<TeamCreatePlayerData>();
		}
		return list;
	}
}
