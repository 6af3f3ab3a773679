using UnityEngine;
using Match;

/// <summary>The defense formation picker, offered to the defending user before the pitch.</summary>
public class GameFormShiftUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] GameFormShiftItem[] item_Forms = new GameFormShiftItem[0];

	public virtual void OnEnter(StateType type) { SetActive(type == StateType.PitchAndSteal); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
