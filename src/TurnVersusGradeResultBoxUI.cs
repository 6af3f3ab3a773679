using UnityEngine;

/// <summary>
/// Box of the closing of a turn versus week: the final active point and the rewards.
/// </summary>
public class TurnVersusGradeResultBoxUI : UIBase
{
	[SerializeField] UILabel label_Point = null;

	public static TurnVersusGradeResultBoxUI Open()
	{
		TurnVersusGradeResultBoxUI ui = MainUI.ActiveUI<TurnVersusGradeResultBoxUI>(UI.TurnVersusGradeResultBoxUI, new UIResc("TurnVersus/TurnVersusGradeResultBoxUI"));
		TurnVersus.WeeklyResult result = Singleton<TurnVersusManager>.Inst.weeklyResult;
		if (ui != null && result != null) UIUtil.SetLabel(ui.label_Point, result.activePoint.ToString());
		return ui;
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<TurnVersusGradeResultBoxUI>(UI.TurnVersusGradeResultBoxUI);
	}
}
