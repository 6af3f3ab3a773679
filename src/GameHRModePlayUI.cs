using UnityEngine;
using Match;

/// <summary>The homerun mode screen: the time left, points, combo and the last distance of the user's batter.</summary>
public class GameHRModePlayUI : UIBase, IGameStateUI
{
	[SerializeField] UILabel label_Distance;
	[SerializeField] UILabel label_Homerun;
	[SerializeField] UILabel label_Time;
	[SerializeField] UILabel label_Point;
	[SerializeField] UILabel label_Combo;

	public int homerunCount { get; private set; }

	public virtual void OnEnter(StateType type)
	{
		GameManager gameMgr = Match.Instance.gameMgr;
		if (gameMgr == null) return;
		if (type == StateType.HomeRun) ++homerunCount;
		if (type == StateType.TurnEnd || type == StateType.HomeRun)
		{
			// a pitch not put in play leaves the last ball's distance shown (its TurnEnd reads 0); whole
			// metres cut, as the ball is told to the server and the run's result has it (HomerunModeModule)
			if (gameMgr.gameInfo.isHit) SetLabel(label_Distance, string.Format("{0}m", (int)gameMgr.gameInfo.impactDistance));
			SetLabel(label_Homerun, homerunCount.ToString());
		}
		Refresh();
	}
	public virtual void OnUpdate(StateType type) { Refresh(); }
	public virtual void OnExit(StateType type) { }

	/// <summary>The clock the module runs, and the points and combo the user's batter has made.</summary>
	void Refresh()
	{
		DataManager data = Match.Instance.dataMgr;
		if (data == null || data.hrDerby == null) return;
		SetLabel(label_Time, Mathf.CeilToInt(Mathf.Max(0f, data.hrDerby.info.playTime)).ToString());
		HRDerbyRound round = data.hrDerby.GetPlayerRound();
		HRDerbyPlayerEx user = round != null ? round.GetUserPlayer() : null;
		if (user == null) return;
		SetLabel(label_Point, Manage.Utility.GetMoneyText(user.curPoint));
		SetLabel(label_Combo, user.comboCount.ToString());
	}

	/// <summary>The start button of the match info: the pitches begin and the clock runs.</summary>
	public void OnClickStart()
	{
		GameManager gameMgr = Match.Instance.gameMgr;
		if (gameMgr != null && gameMgr.GetGameState() == StateType.MatchInfo)
			gameMgr.SetGameState(StateType.PitchAndSteal);
	}
}
