using UnityEngine;
using Match;

/// <summary>The turn versus screen: at the end of each half of a turn's inning, its reward until the user closes it.</summary>
public class GameTurnVersusPlayUI : UIBase, IGameStateUI
{
	/// <summary>The reward popup of a finished turn inning.</summary>
	public class ResultPopup
	{
		public TurnVersus.MatchReward reward { get; private set; }
		public bool isOpen { get; private set; }
		public System.Action<ResultPopup> onChange;
		public void Open(TurnVersus.MatchReward matchReward) { reward = matchReward; isOpen = true; if (onChange != null) onChange(this); }
		public void Close() { isOpen = false; if (onChange != null) onChange(this); }
	}

	[SerializeField] GameObject goResult = null;
	[SerializeField] UILabel label_AddActivePoint = null;
	[SerializeField] UILabel label_SumActivePoint = null;
	[SerializeField] UILabel label_HitReward = null;
	[SerializeField] UILabel label_PitchingReward = null;
	[SerializeField] UILabel label_PointReward = null;

	public ResultPopup resultUI { get; private set; }

	public GameTurnVersusPlayUI()
	{
		resultUI = new ResultPopup();
		resultUI.onChange = Apply;
	}

	void Apply(ResultPopup popup)
	{
		UIUtil.SetActive(goResult, popup.isOpen);
		TurnVersus.MatchReward r = popup.reward;
		if (!popup.isOpen || r == null) return;
		UIUtil.SetLabel(label_AddActivePoint, r.addActivePoint.ToString());
		UIUtil.SetLabel(label_SumActivePoint, r.sumActivePoint.ToString());
		UIUtil.SetLabel(label_HitReward, r.hitReward.ToString());
		UIUtil.SetLabel(label_PitchingReward, r.pitchingReward.ToString());
		UIUtil.SetLabel(label_PointReward, r.pointReward.ToString());
	}

	/// <summary>The reward's OK button: the bottom half goes on, or the turn ends.</summary>
	public void OnClickResultOK()
	{
		resultUI.Close();
	}

	public virtual void OnEnter(StateType type) { }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) { }
}
