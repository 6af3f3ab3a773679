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
				lines.Add(string.Format("{0}{1} {2} {3}", info.inning, info.inningType == InningType.Top ? awayName : homeName, info.playerID, info.situation));
			}
		SetLabel(label_Text, string.Join("\n", lines));
	}
}
