/*
 * Gives this object a ToolTipRC popup on Awake and shows the localized text for stringID. The
 * popup is an existing "ToolTipUI(Clone)" child if there is one, or else a newly instantiated one.
 * SetString and SetStringColor later change its text or colour, and both are ignored when no popup
 * could be loaded.
 */
using UnityEngine;
using Manage;

public class ToolTip : MonoBehaviour
{
	private ToolTipRC MarkRC = null;
	[SerializeField] private int stringID = -1;

	[SerializeField] private UIWidget.Pivot pivot = UIWidget.Pivot.BottomRight;
	[SerializeField] private NGUIText.Alignment alignment = NGUIText.Alignment.Center;

	void Awake()
	{
		ApplyRC();
	}

	void ApplyRC()
	{
		MarkRC = Load();

		if (MarkRC == null) return;

		MarkRC.Apply(Utility.GetString(stringID), pivot, alignment);
	}

	public void SetString(string str)
	{
		if (MarkRC != null)
			MarkRC.Apply(str, pivot, alignment);
	}

	public void SetStringColor(Color color)
	{
		if (MarkRC != null)
		{
			MarkRC.SetLabelColor(color);
		}
	}

	private ToolTipRC Load()
	{
		Transform child = transform.Find("ToolTipUI(Clone)");
		ToolTipRC newCollection = null;
		if(child != null)
			newCollection = child.GetComponent<ToolTipRC>();

		if (null == newCollection)
		{
			newCollection = ToolTipRC.Load();
			if(null == newCollection)
				return null;

			GameObjectUtil.AttachObject(gameObject, newCollection.gameObject);
		}

		return newCollection;
	}
}
