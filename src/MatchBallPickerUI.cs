using UnityEngine;
using Match;

/// <summary>The pitch picker of the batter's guess (which pitch he waits for).</summary>
public class MatchBallPickerUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	public int selectedPitch { get; private set; }

	public void Select(int pitch) { selectedPitch = pitch; }

	public virtual void OnEnter(StateType type) { SetActive(type == StateType.PitchAndSteal); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
