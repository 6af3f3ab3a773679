/*
 * Runs a guide overlay in two states: clickable guide marks, or a text view for one guide. Open
 * activates the view, hooks GuideMarkUI.onClickGuide to it, and lifts its panel above every other
 * panel into one of three depth tiers. It then checks the guide is valid at that depth, lines the
 * right button up with the bottom bar's, and shows the marks. Clicking a mark hides the marks and
 * shows that page's text. Closing from the text goes back to the marks; closing from the marks
 * hides the whole overlay. Remove unhooks the click callback.
 */
using UnityEngine;
using Guide.App;

/// <summary>
/// GuideViewUI
/// </summary>
public class GuideViewUI : UIBase
{
	#region Singleton Implement
	/// <summary>
	/// Set by Open; the static Close and the click handlers act on this instance.
	/// </summary>
	static public GuideViewUI	view = null;
	#endregion

	#region Inspector variables
	[SerializeField] GameObject			root_GuideView	= null;

	[SerializeField] UILabel			label_Guide		= null;
	[SerializeField] UITexture			texture_Guide	= null;
	
	public UIButtonEx					btn_Right		= null;
	#endregion Inspector variables
	
	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public override void Init()
	{
		base.Init();

		UIUtil.SetActive(root_GuideView, false);
	}

	/// <summary>
	/// Clear resources this instance.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Shuts this instance.
	/// </summary>
	override public bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnClickClose();
		return true;
	}

	private void SetGuideInfo(bool isActive, int pageNo, int guideNo)
	{	
		GuideMarkUI.Active(isActive);
		UIUtil.SetActive(root_GuideView, !isActive);

		// A negative page number clears the label instead of looking up guide text.
		UIUtil.SetLabel(label_Guide, (pageNo < 0) ? null : Utility.GetStringGuide(pageNo, guideNo));
	}

	private void OnClickGuide(int pageNo, int guideNo)
	{		
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetGuideInfo(false, pageNo, guideNo);
	}

	public void OnCloseGuideMark()
	{
		// The cancel sound plays only when the text view was actually open.
		if (root_GuideView.activeSelf) {
			AppSound.PlayUISound(UIEffectSound.Cancel);
		}

		SetGuideInfo(true, -1, -1);
	}

	private void OnCloseGuideView()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetGuideInfo(true, -1, -1);
		Close();
	}

	public void OnClickClose()
	{
		if (root_GuideView.activeSelf) {
			// Closing takes two steps: text view back to marks, then marks to fully closed.
			OnCloseGuideMark();
		} else {
			OnCloseGuideView();
		}
	}

	public static void Open()
	{
		view = MainUI.ActiveUI<GuideViewUI>(UI.GuideView, new UIResc("Guide/GuideViewUI"), false, true);
		if (null != view) {
			GuideMarkUI.onClickGuide	= view.OnClickGuide;
		}

		int depth = 0;
		// Finds the highest depth among the panels FindObjectsOfType returns, so the guide can go
		// above them.
		UIPanel[] panels = FindObjectsOfType<UIPanel>();
		foreach(UIPanel panel in panels) {
			depth = Mathf.Max(depth, panel.depth);
		}
		
		UIPanel GuideExchangeUILpanel = view.GetComponent<UIPanel>();
		if (null != GuideExchangeUILpanel) {
			// Tiers: highest depth below 90 gives 90, below 140 gives 140, and anything else gives
			// 190; for example, a highest depth of 100 puts the guide at 140.
			if (depth < 90) {
				GuideExchangeUILpanel.depth = 90;
			} else if (depth < 140) {
				GuideExchangeUILpanel.depth = 140;
			} else {
				GuideExchangeUILpanel.depth = 190;
			}

			// When GuideMarkUI rejects the chosen depth, a message shows and Open returns before
			// the marks are switched on and before the SetActive call below.
			if (!GuideMarkUI.IsVaildGuide(GuideExchangeUILpanel.depth)) {
				MessageUI.Active(991900, -1f, true, false);
				
				return;
			}
		}

		// Copies both the parent's and the button's local positions from the bottom bar's right
		// button.
		if (null != view.btn_Right && null != MainBottomUI.main.btn_Right) {
			Transform	rootRot	= view.btn_Right.transform;
			Transform	orgRot	= MainBottomUI.main.btn_Right.transform;

			rootRot.parent.localPosition = orgRot.parent.localPosition;
			rootRot.localPosition		 = orgRot.localPosition;
		}

		GuideMarkUI.Active(true);

		UIUtil.SetActive(view, true);
	}

	public static void Close()
	{
		GuideMarkUI.Active(false);
		UIUtil.SetActive(view, false);
	}

	public static void Remove()
	{
		GuideMarkUI.onClickGuide = null;
	}
}
