/*
 * Popup that shows one staff card and offers either to close or to jump to the team-management
 * exp-up screen. Open activates it through MainUI, then runs Init (builds the card from its prefab
 * and sets the labels) and Apply (puts the staff on that card). The move button hides the popup
 * before navigating. Cancel and back both go through OnClose.
 */
using System;
using UnityEngine;

public class StaffExpupCheckBoxUI : UIBase
{
	public	StaffCardUI													resultCard { get; private set; }
	public	SmallBoxBaseFrameUI											uiBoxFrame { get; private set; }

	[SerializeField]
	private		GameObject											rootResultCard = null;
	[SerializeField]
	private		StaffCardUI											resultCardPrefab = null;

	[SerializeField]
	private		UILabel												label_Desc = null;

	[SerializeField]
	private		UIButtonGx											buttonGx_Cancel = null;
	[SerializeField]
	private		UIButtonGx											buttonGx_MoveUpgrade = null;


	/// <summary>
	/// Hides itself and always reports the back request as handled.
	/// </summary>
	public	override	bool			Shuts				()
	{
		OnClose();
		return true;
	}

	public	void						Init				()
	{
		// resultCard is only built when both fields are set, and Apply dereferences it, so both
		// are needed.
		if (null != rootResultCard && null != resultCardPrefab)
			resultCard												= UIUtil.GetPrefab<StaffCardUI>(rootResultCard, resultCardPrefab);

		uiBoxFrame												= gameObject.GetComponent<SmallBoxBaseFrameUI>();

		UIUtil.SetLabel(label_Desc, 929442);
		UIUtil.SetButton(buttonGx_Cancel, true, 929443);
		UIUtil.SetButton(buttonGx_MoveUpgrade, true, 929444);
	}

	public	void						Apply				(StaffBase stBase)
	{
		resultCard.Apply(stBase);
	}

	public	void						OnClickMoveUpgrade	()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Hidden before AppMove.Action runs, so the popup is not left open over the new screen.
		SetActive(false);

		AppMove.Action(MoveCategory.TeamManage, (int)Staff.MoveActionType.Expup);
	}

	public	void						OnClose				()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetActive(false);
	}

	public	static	StaffExpupCheckBoxUI	Open			(StaffBase stBase)
	{
		var ui											= MainUI.ActiveUI<StaffExpupCheckBoxUI>(UI.StaffExpupCheckBoxUI, new UIResc("TeamManage/Staff/StaffExpupCheckBoxUI"));
		if (null != ui)
		{
			// Init runs on every Open, so the labels and card are set up again each time before
			// Apply.
			ui.Init();
			ui.Apply(stBase);
		}
		return ui;
	}

	public	static	void		Close		()
	{
		MainUI.InactiveUI<StaffExpupCheckBoxUI>(UI.StaffExpupCheckBoxUI);
	}

}
