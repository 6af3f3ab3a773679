using UnityEngine;
using Match;

/// <summary>The turn versus screen: the turn owner and, at the end of an inning, its reward.</summary>
public class GameTurnVersusPlayUI : UIBase, IGameStateUI
{
	/// <summary>The reward popup of a finished turn inning.</summary>
	public class ResultPopup
	{
		public object reward { get; private set; }
		public bool isOpen { get; private set; }
		public void Open(object matchReward) { reward = matchReward; isOpen = true; }
		public void Close() { isOpen = false; }
	}

	public ResultPopup resultUI { get; private set; }

	public GameTurnVersusPlayUI()
	{
		resultUI = new ResultPopup();
	}

	public virtual void OnEnter(StateType type) { }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) { }
}
