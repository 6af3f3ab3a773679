using UnityEngine;
using Match;

/// <summary>The R H B E of both teams, shown at the inning change.</summary>
public class MatchScoreRecordUI : UIBase
{
	[SerializeField] UILabel label_Away;
	[SerializeField] UILabel label_Home;

	public void Apply(GameScore gameScore)
	{
		if (gameScore == null) return;
		SetLabel(label_Away, string.Format("{0} {1} {2} {3}", gameScore.awayScore, gameScore.awayRecord.hits, gameScore.awayRecord.balls, gameScore.awayRecord.errors));
		SetLabel(label_Home, string.Format("{0} {1} {2} {3}", gameScore.homeScore, gameScore.homeRecord.hits, gameScore.homeRecord.balls, gameScore.homeRecord.errors));
	}
}
