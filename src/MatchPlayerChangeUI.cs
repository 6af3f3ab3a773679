using UnityEngine;
using Match;

/// <summary>
/// The player change popup: while the other side changes players it waits (Waiting), else the
/// user picks who goes out and who comes in (Change).
/// </summary>
public class MatchPlayerChangeUI : UIBase
{
	public enum PopupState { None, Waiting, Change }

	public System.Action onClose;
	public PopupState state { get; private set; }
	IState current;

	public void ChangeState(PopupState next)
	{
		if (current != null) current.Exit();
		current = null;
		state = next;
		switch (next)
		{
			case PopupState.Waiting: current = new MatchPlayerChange.Waiting(this); break;
		}
		SetActive(next != PopupState.None);
		if (current != null) current.Enter();
	}

	void Update()
	{
		if (current != null) current.Execute();
	}

	public void Close()
	{
		ChangeState(PopupState.None);
		if (onClose != null) onClose();
	}
}
