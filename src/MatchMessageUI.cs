using UnityEngine;
using Match;

/// <summary>Short messages of the play (strike out, walk, double play ...): a message given (Show)
/// is shown, and again at the turn end; with no message the banner stays shut.</summary>
public class MatchMessageUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] UILabel label_Message;
	string message = "";

	/// <summary>Opened with no message (as the match's UIs are opened at load), the banner shuts at once.</summary>
	void OnEnable() { if (message.Length == 0) SetActive(false); }

	public void Show(string text)
	{
		message = text ?? "";
		SetLabel(label_Message, message);
		SetActive(message.Length > 0);
	}

	public virtual void OnEnter(StateType type) { SetActive(type == StateType.TurnEnd && message.Length > 0); }
	public virtual void OnUpdate(StateType type) { }
	/// <summary>A message is of its turn: it is dropped when the turn end is over.</summary>
	public virtual void OnExit(StateType type) { if (type == StateType.TurnEnd) Show(""); }
}
