/*
 * Sets both team names in short English form and redraws the board from a GameScore: one column
 * per inning slot, then one line per team with its runs, hits, balls and errors. Apply does the
 * full setup, and RefreshScore can be called alone to update only the numbers. dragOffset keeps
 * the last drag position until ResetPosition zeroes it.
 */
using UnityEngine;
using Match;

using System.Collections.Generic;

/// <summary>The whole score board: team names, runs per inning, R H B E.</summary>
public class MatchScoreBoardUI : UIBase
{
	[SerializeField] Unit.TeamInfoUI teamInfo_Away;
	[SerializeField] Unit.TeamInfoUI teamInfo_Home;
	[SerializeField] MatchScoreBoardItemUI[] item_Innings;
	[SerializeField] UILabel label_AwayRHE;
	[SerializeField] UILabel label_HomeRHE;

	public Unit.TeamInfoUI unit_awayTeamInfo { get { return teamInfo_Away; } }
	public Unit.TeamInfoUI unit_homeTeamInfo { get { return teamInfo_Home; } }
	public bool isViewRepos { get; set; }
	public Vector2 dragOffset { get; private set; }

	public void Apply(TeamInfo awayTeam, TeamInfo homeTeam, GameScore gameScore, bool isWatch = false)
	{
		if (teamInfo_Away != null && awayTeam != null) teamInfo_Away.SetTeamNameFromTeamID(awayTeam.teamID, UnitEnum.Language.English, UnitEnum.Length.Short);
		if (teamInfo_Home != null && homeTeam != null) teamInfo_Home.SetTeamNameFromTeamID(homeTeam.teamID, UnitEnum.Language.English, UnitEnum.Length.Short);
		RefreshScore(gameScore, isWatch);
	}

	public void RefreshScore(GameScore gameScore, bool isWatch)
	{
		// A null score leaves every label as it was.
		if (gameScore == null) return;
		// Slot i shows inning i + 1, so the board has one column per slot. An empty slot is
		// skipped.
		for (int i = 0; i < item_Innings.Length; ++i)
			if (item_Innings[i] != null) item_Innings[i].Apply(gameScore, i + 1);
		SetLabel(label_AwayRHE, string.Format("{0} {1} {2} {3}", gameScore.awayScore, gameScore.awayRecord.hits, gameScore.awayRecord.balls, gameScore.awayRecord.errors));
		SetLabel(label_HomeRHE, string.Format("{0} {1} {2} {3}", gameScore.homeScore, gameScore.homeRecord.hits, gameScore.homeRecord.balls, gameScore.homeRecord.errors));
	}

	public void ResetPosition() { dragOffset = Vector2.zero; }
	public void SetDrag(float x, float y) { dragOffset = new Vector2(x, y); }
}
