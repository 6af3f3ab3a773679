using UnityEngine;

/// <summary>
/// Popup shown when trainings end: the cards that finished; a touch closes it.
/// </summary>
public class TrainingCompletePopupUI : UIBase
{
	[SerializeField] UILabel label_Count = null;

	public PlayerBase[] players { get; private set; }

	public static void Open(PlayerBase[] cards)
	{
		TrainingCompletePopupUI ui = MainUI.ActiveUI<TrainingCompletePopupUI>(UI.TrainingCompletePopupUI, new UIResc("TeamManage/TrainingCompletePopupUI"));
		if (ui == null) return;
		ui.players = (cards != null) ? cards : new PlayerBase[0];
		UIUtil.SetLabel(ui.label_Count, ui.players.Length.ToString());
	}

	public void OnClickTouchScreen()
	{
		MainUI.InactiveUI<TrainingCompletePopupUI>(UI.TrainingCompletePopupUI);
	}
}
