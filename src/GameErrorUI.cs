using UnityEngine;
using Match;

/// <summary>The error banner, shown in the turn end of a play with a fielding error.</summary>
public class GameErrorUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] UILabel label_Error;

	public virtual void OnEnter(StateType type)
	{
		bool error = false;
		if (type == StateType.TurnEnd && gameMgr != null)
			for (E_PLAYER_POSITION p = E_PLAYER_POSITION.ePP_P; p <= E_PLAYER_POSITION.ePP_RF; ++p)
			{
				DefenseAI d = gameMgr.defenseAIMgr.GetDefensePlayer(p);
				if (d != null && d.currentTurnErrorCount > 0) error = true;
			}
		SetActive(error);
	}

	void ShowFor(StateType type) {  }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
