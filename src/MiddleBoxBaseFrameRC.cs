/*
 * Matches this frame's UIPanel depth to the nearest parent panel on Start. When OnClose is called,
 * it runs every delegate in onClose.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiddleBoxBaseFrameRC : MonoBehaviour
{
	// ==============================
	// インスペクタ
	// ==============================
	public UILabel label_Title;
	[HideInInspector] public List<EventDelegate> onClose = new List<EventDelegate>();

    #region unitymessage
    private void Awake()
	{
	}

	private void Start()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject);
		if (null != panel) {
			gameObject.GetComponent<UIPanel>().depth = panel.depth;
		}
	}

	#endregion //unitymessage

	public void OnClose()
	{
		// MiddleBoxBaseFrameUI adds its closeEvent to this list when it loads the frame.
		EventDelegate.Execute(onClose);
	}

}
