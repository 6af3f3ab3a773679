using UnityEngine;

/// <summary>
/// Box of the turn versus grades: the grade the active point of the week gives.
/// </summary>
public class TurnVersusGradeInfoBoxUI : UIBase
{
	[SerializeField] UILabel label_Point = null;

	public static TurnVersusGradeInfoBoxUI Open()
	{
		TurnVersusGradeInfoBoxUI ui = MainUI.ActiveUI<TurnVersusGradeInfoBoxUI>(UI.TurnVersusGradeInfoBoxUI, new UIResc("TurnVersus/TurnVersusGradeInfoBoxUI"));
		if (ui != null) UIUtil.SetLabel(ui.label_Point, Singleton<TurnVersusManager>.Inst.gradePoint.ToString());
		return ui;
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<TurnVersusGradeInfoBoxUI>(UI.TurnVersusGradeInfoBoxUI);
	}
}
