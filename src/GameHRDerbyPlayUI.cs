using UnityEngine;
using Match;

/// <summary>The homerun derby screen: time left, homeruns of both sides, the longest ball.</summary>
public class GameHRDerbyPlayUI : UIBase, IGameStateUI
{
	[SerializeField] UILabel label_Time;
	[SerializeField] UILabel label_UserCount;
	[SerializeField] UILabel label_AICount;
	[SerializeField] UILabel label_Distance;

	public virtual void OnEnter(StateType type) { Refresh(); }
	public virtual void OnUpdate(StateType type) { Refresh(); }
	public virtual void OnExit(StateType type) { }

	/// <summary>The start button of the match info: the pitches begin and the clock runs.</summary>
	public void OnClickStart()
	{
		GameManager gameMgr = Match.Instance.gameMgr;
		if (gameMgr != null && gameMgr.GetGameState() == StateType.MatchInfo)
			gameMgr.SetGameState(StateType.PitchAndSteal);
	}

	/// <summary>The next button of a match's end: the derby's next match, or its end, comes.</summary>
	public void OnClickNext()
	{
		GameManager gameMgr = Match.Instance.gameMgr;
		if (gameMgr != null && gameMgr.GetGameState() == StateType.GameEnd)
			gameMgr.SetGameState(StateType.Wait);
	}

	void Refresh()
	{
		DataManager data = Match.Instance.dataMgr;
		HRDerbyRound round = (data != null && data.hrDerby != null) ? data.hrDerby.GetPlayerRound() : null;
		if (round == null) return;
		HRDerbyPlayerEx user = round.GetUserPlayer(), ai = round.GetAIPlayer();
		if (user != null)
		{
			SetLabel(label_Time, Mathf.CeilToInt(Mathf.Max(0f, data.hrDerby.info.playTime)).ToString()); // the clock the module runs
			SetLabel(label_UserCount, user.totalCount.ToString());
			SetLabel(label_Distance, string.Format("{0:0}m", user.maxDistance));
		}
		if (ai != null) SetLabel(label_AICount, ai.totalCount.ToString());
	}
}
