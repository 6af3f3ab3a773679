using UnityEngine;
using Match;

using System.Collections.Generic;

/// <summary>The play-by-play of a match inning by inning, for one team against the other.</summary>
public class MatchSituationRecordUI : UIBase
{
	[SerializeField] UILabel label_Text;

	GameSituation situation;
	TeamRecord teamRec, otherRec;
	string awayName, homeName;
	public List<string> lines { get; private set; }

	public void Apply(GameSituation gameSituation, TeamRecord teamRecord, TeamRecord otherRecord, string awayTeam, string homeTeam, bool isInGame)
	{
		situation = gameSituation;
		teamRec = teamRecord;
		otherRec = otherRecord;
		awayName = awayTeam;
		homeName = homeTeam;
		RefreshTextUI();
	}

	public void RefreshTextUI()
	{
		lines = new List<string>();
		if (situation != null)
			for (int i = 0; i < situation.count; ++i)
			{
				GameSituationInfo info = situation[i];
				lines.Add(string.Format("{0} {1} {2} {3}", Season.App.Utility.GetSeasonInningTypeName(info.inning, info.inningType),
					info.inningType == InningType.Top ? awayName : homeName, PlayerName(info),
					Unit.Utility.GetResultFromSituationType(info.situation, info.extraValue)));
			}
		SetLabel(label_Text, string.Join("\n", lines));
	}

	/// <summary>The name of a play's player (the match's player id: his record's unique id), from the
	/// record of the team that batted in the play's half first, as card ids repeat from team to team:
	/// the rival's when the other half's team is the user's (a team name is unique); else the user's
	/// record (teamRec) first.</summary>
	string PlayerName(GameSituationInfo info)
	{
		bool rivalBats = (info.inningType == InningType.Top ? homeName : awayName) == Singleton<UserBase>.Inst.TeamName;
		foreach (TeamRecord rec in rivalBats ? new[] { otherRec, teamRec } : new[] { teamRec, otherRec })
		{
			IRecord r = rec == null ? null : (IRecord)rec.FindBatterRecord(info.playerID) ?? rec.FindPitcherRecord(info.playerID);
			if (r != null) return Manage.Utility.GetPlayerNameText(r.subID);
		}
		return string.Empty;
	}
}
