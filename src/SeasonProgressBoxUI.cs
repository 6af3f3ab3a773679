using UnityEngine;

/// <summary>
/// Box of the season's progress (the schedule and the ranking); it can end the season.
/// </summary>
public class SeasonProgressBoxUI : UIBase
{
	public dgOnUIEvent onSeasonExit;

	public static SeasonProgressBoxUI Open()
	{
		return MainUI.ActiveUI<SeasonProgressBoxUI>(UI.SeasonProgressBoxUI, new UIResc("Season/SeasonProgressBoxUI"));
	}

	public void OnClickSeasonExit()
	{
		if (onSeasonExit != null) onSeasonExit();
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<SeasonProgressBoxUI>(UI.SeasonProgressBoxUI);
	}
}
