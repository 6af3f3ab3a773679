using UnityEngine;
using Match;

/// <summary>Short messages of the play (strike out, walk, double play ...), shown at the turn end.</summary>
public class MatchMessageUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] UILabel label_Message;

	public void Show(string text)
	{
		SetLabel(label_Message, text);
		SetActive(true);
	}

	public virtual void OnEnter(StateType type) { SetActive(type == StateType.TurnEnd); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
