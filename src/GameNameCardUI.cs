/*
 * Shows the card only in batter-admission and player-status states and fills it on entry with the
 * current batter's name and hits over at-bats.
 */
using UnityEngine;
using Match;

/// <summary>The batter's name card, shown when he comes to the plate.</summary>
public class GameNameCardUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] UILabel label_Name;
	[SerializeField] UILabel label_Record;

	public virtual void OnEnter(StateType type)
	{
		ShowFor(type);
		// Visibility is set before these returns, so a missing batter leaves the card showing its
		// previous text.
		if (gameMgr == null || !isActive || gameMgr.attackTeam == null) return;
		Player batter = gameMgr.attackTeam.curBatter;
		if (batter == null || batter.playerBase == null) return;
		SetLabel(label_Name, batter.playerBase.name);
		// 3 hits in 10 at-bats shows "3/10".
		SetLabel(label_Record, string.Format("{0}/{1}", batter.batterRec.HIT, batter.batterRec.AB));
	}

	void ShowFor(StateType type) { SetActive(type == StateType.BatterAdmission || type == StateType.PlayerStatusView); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
