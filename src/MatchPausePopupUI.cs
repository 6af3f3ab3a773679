using UnityEngine;
using Match;

/// <summary>The pause popup: resume, options, player change. It shows only while the game is stopped.</summary>
public class MatchPausePopupUI : UIBase, IGameStateUI
{
	public System.Action onClickConfig;
	public System.Action onClickChange;
	public System.Action onClickResume;

	public void Open() { SetActive(true); }
	public void Close() { SetActive(false); }

	public void OnClickConfig() { if (onClickConfig != null) onClickConfig(); }
	/// <summary>The game runs on into the Pause state, where the player change popup opens.</summary>
	public void OnClickChange()
	{
		if (onClickChange == null) return;
		Match.Instance.gameMgr.gameInterface.OnTime(false);
		onClickChange();
	}
	public void OnClickResume()
	{
		Close();
		if (onClickResume != null) onClickResume();
		else if (Match.Instance.gameMgr != null) Match.Instance.gameMgr.gameInterface.OnTime(false);
	}

	public void OnEnter(StateType state) { if (!Match.Instance.gameMgr.gameInfo.isGameStop) Close(); }
	public void OnUpdate(StateType state) { }
	public void OnExit(StateType state) { }
}
