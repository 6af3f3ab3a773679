/*
 * Shows the play-by-play line only when a turn ends or the inning changes, and fills it from the
 * newest entry of the match's situation log.
 */
using UnityEngine;
using Match;

/// <summary>The play-by-play line of the simulation view: the last situation of the log, its half inning, player and play in words.</summary>
public class MatchSimulSituationUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] UILabel label_Situation;

	public virtual void OnEnter(StateType type)
	{
		ShowFor(type);
		// The text is refreshed on every state entered, even while the line is hidden. With no
		// manager or an empty log, the old text stays.
		if (gameMgr == null || gameMgr.gameSituation.count == 0) return;
		GameSituationInfo info = gameMgr.gameSituation[gameMgr.gameSituation.count - 1];
		// The away team bats in the top half and the home team in the bottom. If the player is not
		// found, his name is left empty.
		Team batting = info.inningType == InningType.Top ? gameMgr.awayTeam : gameMgr.homeTeam;
		Player player = batting != null ? batting.FindPlayer(info.playerID) : null;
		SetLabel(label_Situation, string.Format("{0} {1} {2}", Season.App.Utility.GetSeasonInningTypeName(info.inning, info.inningType),
			player != null ? player.playerBase.name : string.Empty, Unit.Utility.GetResultFromSituationType(info.situation, info.extraValue)));
	}

	void ShowFor(StateType type) { SetActive(type == StateType.TurnEnd || type == StateType.ChangeInning); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
