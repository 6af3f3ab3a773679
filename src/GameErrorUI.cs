using UnityEngine;
using Match;

/// <summary>The error banner: in the turn end of a play with a fielding error it names the error and
/// each fielder who erred; the match's "OnShowError" (a pitcher's bad release, a player's mark of
/// doubt) shows the mark and the player.</summary>
public class GameErrorUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] UILabel label_Error;
	string error = "";

	public override void Init()
	{
		base.Init();
		if (gameMgr != null) gameMgr.gameInterface.AttachDelegate("OnShowError", OnShowError);
	}

	/// <summary>Opened with no error (as the match's UIs are opened at load), the banner shuts at once.</summary>
	void OnEnable() { if (error.Length == 0) SetActive(false); }

	void Show(string text)
	{
		error = text;
		SetLabel(label_Error, text);
		SetActive(text.Length > 0);
	}

	/// <summary>"OnShowError" (GameInterface): the player, 0 for an exclamation or 1 for a question, 0 for a pitcher.</summary>
	void OnShowError(object[] args)
	{
		Player player = args != null && args.Length > 0 ? args[0] as Player : null;
		if (player == null) return;
		bool question = args.Length > 1 && args[1] is int && (int)args[1] == 1;
		Show(string.Format("{0} {1}", question ? "?" : "!", player.playerBase.name));
	}

	public virtual void OnEnter(StateType type)
	{
		string fielders = "";
		if (type == StateType.TurnEnd && gameMgr != null)
			for (E_PLAYER_POSITION p = E_PLAYER_POSITION.ePP_P; p <= E_PLAYER_POSITION.ePP_RF; ++p)
			{
				DefenseAI d = gameMgr.defenseAIMgr.GetDefensePlayer(p);
				if (d != null && d.currentTurnErrorCount > 0 && d.m_Player != null)
					fielders += string.Format(" {0} {1}", Manage.Utility.GetPositionNameENG(d.m_Player.position), d.m_Player.playerBase.name);
			}
		Show(fielders.Length > 0 ? Unit.Utility.GetResultFromSituationType(GameSituationType.E) + fielders : "");
	}

	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
