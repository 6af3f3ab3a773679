using UnityEngine;
using Match;

/// <summary>The homerun mode screen: points, combo and the last distance of the user's batter.</summary>
public class GameHRModePlayUI : UIBase, IGameStateUI
{
	[SerializeField] UILabel label_Distance;
	[SerializeField] UILabel label_Homerun;

	public int homerunCount { get; private set; }

	public virtual void OnEnter(StateType type)
	{
		GameManager gameMgr = Match.Instance.gameMgr;
		if (gameMgr == null) return;
		if (type == StateType.HomeRun) ++homerunCount;
		if (type == StateType.TurnEnd || type == StateType.HomeRun)
		{
			// a pitch not put in play leaves the last ball's distance shown (its TurnEnd reads 0)
			if (gameMgr.gameInfo.isHit) SetLabel(label_Distance, string.Format("{0:0}m", gameMgr.gameInfo.impactDistance));
			SetLabel(label_Homerun, homerunCount.ToString());
		}
	}
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) { }

	/// <summary>The start button of the match info: the pitches begin and the clock runs.</summary>
	public void OnClickStart()
	{
		GameManager gameMgr = Match.Instance.gameMgr;
		if (gameMgr != null && gameMgr.GetGameState() == StateType.MatchInfo)
			gameMgr.SetGameState(StateType.PitchAndSteal);
	}
}
