/*
 * Shows the runner panel only in the pitch-and-steal, hit, throw, throw end, hold and control
 * states, and gives other screens its steal control.
 */
using UnityEngine;
using Match;

/// <summary>The runner controls of the attacking user: steal, advance and return buttons.</summary>
public class MatchRunnerUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] MatchBaseControlUI ui_StealCtrl;
	public MatchBaseControlUI stealCtrlUI { get { return ui_StealCtrl; } }

	public virtual void OnEnter(StateType type) { SetActive(type == StateType.PitchAndSteal || type == StateType.Hit || type == StateType.Throw || type == StateType.ThrowEnd || type == StateType.Hold || type == StateType.Control); }
	/// <summary>
	/// No work per frame or on leaving a state.
	/// </summary>
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
