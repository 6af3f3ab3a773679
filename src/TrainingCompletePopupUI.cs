using UnityEngine;

/// <summary>
/// Popup shown when a training ends: the card before the training and after it; a touch closes it.
/// </summary>
public class TrainingCompletePopupUI : UIBase
{
	[SerializeField] FrontCardItem card_Prev = null;
	[SerializeField] FrontCardItem card_Curr = null;

	public PlayerBase[] players { get; private set; }

	public static void Open(PlayerBase[] cards)
	{
		TrainingCompletePopupUI ui = MainUI.ActiveUI<TrainingCompletePopupUI>(UI.TrainingCompletePopupUI, new UIResc("TeamManage/TrainingCompletePopupUI"));
		if (ui == null) return;
		ui.players = (cards != null) ? cards : new PlayerBase[0];
		// the callers pass the card before the training and the card after it
		if (0 < ui.players.Length && null != ui.card_Prev) ui.card_Prev.Apply(ui.players[0]);
		if (0 < ui.players.Length && null != ui.card_Curr) ui.card_Curr.Apply(ui.players[ui.players.Length - 1]);
	}

	public void OnClickTouchScreen()
	{
		MainUI.InactiveUI<TrainingCompletePopupUI>(UI.TrainingCompletePopupUI);
	}
}
