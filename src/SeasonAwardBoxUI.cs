using UnityEngine;

/// <summary>
/// Box of the season awards: the leaders of each record, on the award pages the season main screen
/// shows (SeasonMainAwardPlayerUI), from the ranking RefreshAwardPlayers brings up to date.
/// </summary>
public class SeasonAwardBoxUI : UIBase
{
	[SerializeField] SeasonMainAwardPlayerUI uiAwardPlayer;

	public override void Init()
	{
		base.Init();
		uiAwardPlayer.Init();
	}

	public static SeasonAwardBoxUI Open()
	{
		SeasonAwardBoxUI ui = MainUI.ActiveUI<SeasonAwardBoxUI>(UI.SeasonAwardBoxUI, new UIResc("Season/SeasonAwardBoxUI"));
		if (ui != null)
		{
			Singleton<SeasonManager>.Inst.RefreshAwardPlayers(false);
			ui.uiAwardPlayer.Apply(Singleton<SeasonManager>.Inst);
		}
		return ui;
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<SeasonAwardBoxUI>(UI.SeasonAwardBoxUI);
	}
}
