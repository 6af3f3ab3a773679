/*
 * Stages a reveal of the club creation result. Apply colors the emblem sprite and sets the mark
 * texture. It also looks up six named child objects under the frame box and the result panel.
 * Step1 hides all six, Step2 shows only the frame background, and Step3 shows the remaining five.
 * Apply must run before the steps, because the steps act only on the objects Apply found.
 */
using UnityEngine;

public class ClubCreateBoxEffect : UIBase
{
	[SerializeField] private UISprite sprite_EmblemColor;
	[SerializeField] private UITexture texture_EmblemMark;

	private GameObject baseFrameBG;
	private GameObject baseFrameTitle;
	private GameObject baseFrameButton;
    private GameObject resultTitle;
    private GameObject resultText;
    private GameObject resultCard;

	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public void Apply(Club.Emblem emblem, ClubBoxBaseFrameUI uiBox, ClubCreateBoxResultUI uiResult)
	{
		// The background color comes from designColorID and the mark from iconID, matching the two
		// values chosen in the emblem picker.
		if (sprite_EmblemColor != null) UIUtil.SetColor(sprite_EmblemColor, Club.Utility.GetEmblemBGColor(emblem.designColorID));
		if (texture_EmblemMark != null) UIUtil.SetTexture(texture_EmblemMark, Club.Utility.GetEmblemIcon(emblem.iconID), false);

		// Children are found by name, so renaming a prefab child leaves its field empty and that
		// group is no longer toggled by the steps.
		baseFrameBG = GameObjectUtil.FindChildByName(uiBox.gameObject, "BGGroup");
		baseFrameTitle = GameObjectUtil.FindChildByName(uiBox.gameObject, "TitleGroup");
		baseFrameButton = GameObjectUtil.FindChildByName(uiBox.gameObject, "ButtonGroup");
		resultTitle = GameObjectUtil.FindChildByName(uiResult.gameObject, "Label_Title");
		resultText = GameObjectUtil.FindChildByName(uiResult.gameObject, "Label_Text");
		resultCard = GameObjectUtil.FindChildByName(uiResult.gameObject, "Root_ClubCard");
	}

	public void Step1()
	{
		UIUtil.SetActive(baseFrameBG, false);
        UIUtil.SetActive(baseFrameTitle, false);
		UIUtil.SetActive(baseFrameButton, false);
		UIUtil.SetActive(resultTitle, false);
		UIUtil.SetActive(resultText, false);
		UIUtil.SetActive(resultCard, false);
    }

	public void Step2()
	{
		// Step2 brings back only the background, so the title, buttons and result stay hidden
		// until Step3.
		UIUtil.SetActive(baseFrameBG, true);
    }

	public void Step3()
	{
		UIUtil.SetActive(baseFrameTitle, true);
		UIUtil.SetActive(baseFrameButton, true);
		UIUtil.SetActive(resultTitle, true);
		UIUtil.SetActive(resultText, true);
		UIUtil.SetActive(resultCard, true);
	}
}
