using UnityEngine;

/// <summary>
/// Box of the season awards: the leaders of each record.
/// </summary>
public class SeasonAwardBoxUI : UIBase
{
	public static SeasonAwardBoxUI Open()
	{
		SeasonAwardBoxUI ui = MainUI.ActiveUI<SeasonAwardBoxUI>(UI.SeasonAwardBoxUI, new UIResc("Season/SeasonAwardBoxUI"));
		if (ui != null) Singleton<SeasonManager>.Inst.RefreshAwardPlayers(false);
		return ui;
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<SeasonAwardBoxUI>(UI.SeasonAwardBoxUI);
	}
}
