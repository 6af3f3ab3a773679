/*
 * Shows a title from its serialized string id on start and, when clicked, plays the OK sound and
 * opens the image guide box for its serialized uid and that same title id.
 */
using UnityEngine;

public class ImageGuideButtonUI : UIBase {
	[SerializeField] private UILabelGx		labelGX_title;
	[SerializeField] private int				uid;
	[SerializeField] private int				titleStringID;

//------------------------------------------------------------------------
//	Unity event function
//------------------------------------------------------------------------
	private void Start() {
		// Start runs only once, so changing titleStringID later does not relabel the button.
		UIUtil.SetLabel(labelGX_title, titleStringID);
	}

//------------------------------------------------------------------------
//	Event
//------------------------------------------------------------------------
	public void OnClickGuideButton() // Button Event
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0, 0);
		ImageGuideBoxUI.Open(uid, titleStringID);
	}
}
