/*
 * Shows a loading screen through one static instance. Open creates the UI only when none exists.
 * Each Open then picks a random loading image, falling back to a fixed texture name, resets
 * progress to 0 and shows a random tip for the current language. Doing passes progress fractions
 * to the bar and percentage label while the screen exists. Close clears the reference before
 * removing the UI, so later Doing calls do nothing until Open runs again.
 */
using UnityEngine;
using Manage;

/// <summary>
/// LoadingImageUI
/// </summary>
public class LoadingImageUI : UIBase
{
	#region Singleton Implement
	public static LoadingImageUI main = null;
	#endregion
	
	#region Inspector variables
	[SerializeField] UITexture		loadingImage			= null;
	[SerializeField] UIProgressBar	loadingProgress			= null;
	[SerializeField] UILabel		labelTip				= null;
	[SerializeField] UILabel		labelPercent			= null;
	#endregion // Inspector variables

	/// <summary>
	///  Initialize this instance.
	/// </summary>
	public override void Init()
	{
		base.Init();
	}
	
	/// <summary>
	///  Clear this instance.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
	}
	
	/// <summary>
	///  Shuts this instance.
	/// </summary>
	override public bool Shuts()
	{
		return true;	// top innercall-stop for close
	}

	Texture2D GetLoadingImage()
	{
		string url = Utility.GetRandomLoadingImage();
		// A null or empty random pick falls back to the default texture name.
		if (string.IsNullOrEmpty(url))
		{
			url = "LOADING_PAGE_001";
		}

		return AssetLoader.LoadAsset<Texture2D>(ResourcePathConfig.g_PathLoadingTexture, url);
	}
	
	public void ApplyImage()
	{
		UIUtil.SetTexture(loadingImage, GetLoadingImage(), false);
	}

	public void ApplyProgress(float progress)
	{
		if (labelPercent != null) {
			// Progress is a 0–1 fraction, and the percent is truncated before formatting; for
			// example, 0.456 gives 45.
			UIUtil.SetLabel(labelPercent, string.Format("LOADING {0}", Utility.GetStringFormat(925525, (int)(progress * 100) )));
		}

		if (loadingProgress != null) {	
			loadingProgress.value = progress;
		}
	}

	public void ApplyGameTip(bool isView = true)
	{
		// Hidden first so a false argument leaves the tip off; when shown, the text is set before
		// the label is activated.
		UIUtil.SetActive(labelTip, false);
		if (isView) {
			UIUtil.SetLabel(labelTip, Utility.GetRandomStringTip((int)GameSetting.Language));
			UIUtil.SetActive(labelTip, isView);
		}
	}
	
	/// <summary>
	/// Load image in this instance.
	/// </summary>
	public static void Open()
	{
		if (main == null) {
			main = MainUI.ActiveUI<LoadingImageUI>(UI.LoadingImage, new UIResc("Common/LoadingImageUI"), true, true);
		}

		if (main != null) {
			main.ApplyImage();
			main.ApplyProgress(0);
			main.ApplyGameTip();
		}
	}

	public static void Doing(float progress)
	{
		if( main != null)
			main.ApplyProgress(progress);
	}

	/// <summary>
	/// Unload image in this instance.
	/// </summary>
	public static void Close()
	{
		if (main != null) {
			// Cleared before removal, so Doing ignores calls and the next Open builds a fresh
			// instance.
			main = null;
			MainUI.RemoveUI(UI.LoadingImage);
		}
	}
}
