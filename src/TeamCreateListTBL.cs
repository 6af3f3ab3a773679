using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row per team that team creation offers: team number and its logo sprite.
/// </summary>
public class TeamCreateData
{
	public int		teamNo;
	public string	teamlogo;
}

/// <summary>
/// The teams offered at team creation, in file order (the order of the select toggles).
/// </summary>
public class TeamCreateListTBL : Singleton<TeamCreateListTBL>, ITable
{
	private List<TeamCreateData> lstData = new List<TeamCreateData>();

	public override string ToString()
	{
		return string.Format("TeamCreateListTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreateListTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: teamNo, logo sprite name.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TeamCreateData data = new TeamCreateData();
			int i = 0;
			data.teamNo = int.Parse(cells[i++]);
			data.teamlogo = cells[i++];
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static List<TeamCreateData> GetDataList()
	{
		return Inst.lstData;
	}

	public static TeamCreateData GetData(int teamNo)
	{
		TeamCreateData data = Inst.lstData.Find(d => d.teamNo == teamNo);
		if (data == null)
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), teamNo);
		return data;
	}
}
