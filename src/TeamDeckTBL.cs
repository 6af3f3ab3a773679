using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a deck asks of the lineup (team, kind, year, enchant, position, foreigner, jokers).
/// </summary>
public class TeamDeckTerms : TeamDeck.ITermsInfo
{
	public int team { get; set; }
	public int kind { get; set; }
	public int year { get; set; }
	public int enchant { get; set; }
	public int position { get; set; }
	public int foreigner { get; set; }
	public bool isYearJoker { get; set; }
	public bool isTeamJoker { get; set; }
}

/// <summary>
/// One team deck (synergy): its group, name string, grade, terms and the stat it adds.
/// </summary>
public class TeamDeckData
{
	public int					uID;
	public TeamDeck.GroupType	groupType;
	public int					stringNo;
	public TeamDeck.Grade		grade;
	public TeamDeckTerms		deckTerms = new TeamDeckTerms();
	public int					statType;
	public int					statValue;
}

/// <summary>
/// Team deck synergies (팀 덱 시너지), keyed by uID.
/// </summary>
public class TeamDeckTBL : Singleton<TeamDeckTBL>, ITable
{
	private Dictionary<int, TeamDeckData> dicData = new Dictionary<int, TeamDeckData>();
	private List<TeamDeckData> lstData = new List<TeamDeckData>();

	public override string ToString()
	{
		return string.Format("TeamDeckTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamDeckTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		lstData.Clear();
	}

	/// <summary>
	/// Columns: uID, group, name string, grade, team, kind, year, enchant, position, foreigner,
	/// year joker (1), team joker (1), stat type, stat value.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TeamDeckData data = new TeamDeckData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.groupType = (TeamDeck.GroupType)int.Parse(cells[i++]);
			data.stringNo = int.Parse(cells[i++]);
			data.grade = (TeamDeck.Grade)int.Parse(cells[i++]);
			data.deckTerms.team = int.Parse(cells[i++]);
			data.deckTerms.kind = int.Parse(cells[i++]);
			data.deckTerms.year = int.Parse(cells[i++]);
			data.deckTerms.enchant = int.Parse(cells[i++]);
			data.deckTerms.position = int.Parse(cells[i++]);
			data.deckTerms.foreigner = int.Parse(cells[i++]);
			data.deckTerms.isYearJoker = int.Parse(cells[i++]) == 1;
			data.deckTerms.isTeamJoker = int.Parse(cells[i++]) == 1;
			data.statType = int.Parse(cells[i++]);
			data.statValue = int.Parse(cells[i++]);
			dicData.Add(data.uID, data);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// uID 0 means "no deck" and gives null without a log.
	/// </summary>
	public static TeamDeckData GetData(int uID)
	{
		TeamDeckData data = null;
		if (uID != 0 && !Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}

	public static List<TeamDeckData> GetDataList()
	{
		return Inst.lstData;
	}

	public static List<TeamDeckData> GetDataList(TeamDeck.GroupType groupType)
	{
		return Inst.lstData.FindAll(d => d.groupType == groupType);
	}
}
