using UnityEngine;
using Match;

/// <summary>The bottom bar of the match screen: the count and outs, shown while a batter is up.</summary>
public class GameBottomUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] UILabel label_Count;
	[SerializeField] UILabel label_Out;

	public override void Init()
	{
		base.Init();
		gameMgr.gameInterface.AttachDelegate("OnRefreshScoreBoard", Refresh);
		Refresh();
	}

	/// <summary>Also the match's "OnRefreshScoreBoard" (a pitch called, an out), and each state's entry (a new batter or inning).</summary>
	public void Refresh(params object[] args)
	{
		if (gameMgr == null) return;
		GameInfo info = gameMgr.gameInfo;
		SetLabel(label_Count, string.Format("{0}-{1}", info.ballCount, info.strikeCount));
		SetLabel(label_Out, info.outCount.ToString());
	}

	public virtual void OnEnter(StateType type) { SetActive(type == StateType.BatterAdmission || type == StateType.PlayerStatusView || type == StateType.PitchAndSteal || type == StateType.ThrowWait || type == StateType.ThrowStart || type == StateType.Throw || type == StateType.Hit || type == StateType.ThrowEnd || type == StateType.Hold || type == StateType.Control || type == StateType.TurnEnd); Refresh(); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
