/*
 * One tutorial row. Awake sets the fixed caption and prepares the reward slot. Apply shows reward,
 * title and completion; a completed row hides the reward name and shows the description and
 * success mark. The play button forwards the tutorial's type to ontutorial.
 */
using UnityEngine;
using System;
using Unit;

public class OptionTutorialItemUI : UIDragScrollView 
{
	[SerializeField]
	Unit.StringUIs stringUIs;
	[SerializeField]
	UILabel label_title;
	[SerializeField]
	UILabel label_Desc;
	[SerializeField]
	UIButton btn_Play;
	[SerializeField]
	UISprite sprite_success;	
	[SerializeField]
	ItemUnitUX uxItemSlot;

	public System.Action<TutorialInfoTBL.TYPE> ontutorial;

	/// <summary>
	/// Set by Apply and read on play, so Apply must run before a click.
	/// </summary>
	Tutorial info;
	void Awake()
	{
		StringUIs.SetLabel (stringUIs, 0, 992002);
		uxItemSlot.Init(new UIResc(AppResc.uiItemUnit128P, true), null);
	}

	public void Apply(Tutorial _info)
	{
		info = _info;
		uxItemSlot.Apply(new ItemUnit(_info.data.RewardItem, _info.data.RewardItemValue), true);
		uxItemSlot.SetStringColor (CustomColor.Color_12);
		sprite_success.gameObject.SetActive (_info.bComplete);
		UIUtil.SetLabel (label_title, info.data.Title);

		// Completed rows hide the reward name and show the description; incomplete rows do the
		// reverse.
		uxItemSlot.ActiveName (_info.bComplete == false);
		label_Desc.gameObject.SetActive (_info.bComplete);

		UIUtil.SetLabel (label_Desc, 992004);
	}

	public void OnTutorialPlay()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// No null check: the list must assign ontutorial first, as OptionTutorialUI does right
		// after Apply.
		ontutorial (info.data.type);
	}
}
