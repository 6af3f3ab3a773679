/*
 * Shows the banner with the away and home scores when the match enters the score or homerun state,
 * and hides it on entry to any other state.
 */
using UnityEngine;
using Match;

/// <summary>The "runs scored" banner with the new score, shown in the score state.</summary>
public class GameGetScoreUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] UILabel label_AwayScore;
	[SerializeField] UILabel label_HomeScore;

	public virtual void OnEnter(StateType type)
	{
		ShowFor(type);
		// A state that hides the banner leaves its labels holding the last scores shown.
		if (gameMgr == null || !isActive) return;
		SetLabel(label_AwayScore, gameMgr.gameInfo.awayScore.ToString());
		SetLabel(label_HomeScore, gameMgr.gameInfo.homeScore.ToString());
	}

	void ShowFor(StateType type) { SetActive(type == StateType.Score || type == StateType.HomeRun); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
