using UnityEngine;
using Match;

/// <summary>The field map with the fielders and runners, shown while the ball is in play.</summary>
public class MatchMinimapUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public virtual void OnEnter(StateType type) { SetActive(type == StateType.Hit || type == StateType.Throw || type == StateType.ThrowEnd || type == StateType.Hold || type == StateType.Control); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
