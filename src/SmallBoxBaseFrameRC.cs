/*
 * Shared frame prefab holding the title label and the close callbacks; Start copies the nearest
 * parent panel's depth onto its own UIPanel, and OnClose runs every registered delegate.
 */
using System.Collections.Generic;
using UnityEngine;

public class SmallBoxBaseFrameRC : MonoBehaviour
{
	public UILabel Title;
	[HideInInspector]
	public List<EventDelegate> onClose = new List<EventDelegate>();
	private void Awake()
	{
	}

	private void Start()
	{
		// Searches from the parent, so the frame's own UIPanel is not matched.
		UIPanel uIPanel = NGUITools.FindInParents<UIPanel>(base.transform.parent.gameObject);
		if (null != uIPanel)
		{
			base.gameObject.GetComponent<UIPanel>().depth = uIPanel.depth;
		}
	}

	public void OnClose()
	{
		EventDelegate.Execute(this.onClose);
	}
}
