using System;
using UnityEngine;

/// <summary>
/// Makes a button (or toggle) call onAction with its own param when it is clicked: NGUI sends
/// OnClick to the clicked object's components. Active shows the object, sets the param and
/// callback, and the button's text when one is given.
/// </summary>
public class UIActionButton : MonoBehaviour
{
	public int param;
	public Action<int> onAction;

	public static UIActionButton Active(Component target, int param, Action<int> onAction, string text = null)
	{
		return null != target ? Active(target.gameObject, param, onAction, text) : null;
	}

	public static UIActionButton Active(GameObject go, int param, Action<int> onAction, string text = null)
	{
		if (null == go)
			return null;

		UIActionButton actionButton = go.GetComponent<UIActionButton>();
		if (null == actionButton)
			actionButton = go.AddComponent<UIActionButton>();

		actionButton.param = param;
		actionButton.onAction = onAction;

		if (null != text)
		{
			UIButtonEx buttonEx = go.GetComponent<UIButtonEx>();
			if (null != buttonEx)
				buttonEx.text = text;
		}

		UIUtil.SetActive(go, true);
		return actionButton;
	}

	public void OnClick()
	{
		if (null != onAction)
			onAction(param);
	}
}
