/*
 * Gives the defending user four throw buttons, each handing its base to the defense AI as a throw
 * scenario. The panel shows in the hit, throw, throw end, hold and control states.
 */
using UnityEngine;
using Match;

/// <summary>The throw buttons of the defending user: a base to throw to.</summary>
public class MatchThrowControlUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	void Throw(DEFENSE_ACTION_BASE b)
	{
		// With no game manager, the tap does nothing.
		if (gameMgr != null) gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall(b);
	}

	public void OnThrow_FB() { Throw(DEFENSE_ACTION_BASE.Base1); }
	public void OnThrow_SB() { Throw(DEFENSE_ACTION_BASE.Base2); }
	public void OnThrow_TB() { Throw(DEFENSE_ACTION_BASE.Base3); }
	public void OnThrow_HB() { Throw(DEFENSE_ACTION_BASE.BaseH); }

	public virtual void OnEnter(StateType type) { SetActive(type == StateType.Hit || type == StateType.Throw || type == StateType.ThrowEnd || type == StateType.Hold || type == StateType.Control); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
