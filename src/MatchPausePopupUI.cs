using UnityEngine;
using Match;

/// <summary>The pause popup: resume, options, player change.</summary>
public class MatchPausePopupUI : UIBase
{
	public System.Action onClickConfig;
	public System.Action onClickChange;
	public System.Action onClickResume;

	public void Open() { SetActive(true); }
	public void Close() { SetActive(false); }

	public void OnClickConfig() { if (onClickConfig != null) onClickConfig(); }
	public void OnClickChange() { if (onClickChange != null) onClickChange(); }
	public void OnClickResume()
	{
		Close();
		if (onClickResume != null) onClickResume();
		else if (Match.Instance.gameMgr != null) Match.Instance.gameMgr.gameInterface.OnGamePause();
	}
}
