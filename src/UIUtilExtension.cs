using UnityEngine;

/// <summary>
/// The UIUtil setters called on the widget or root itself (label.SetLabel(id),
/// sprite.SetActive(false), root.SetLabel("Label_Name", id)); each checks for null as UIUtil does.
/// </summary>
public static class UIUtilExtension
{
	public static void SetActive(this UIWidget widget, bool value)
	{
		UIUtil.SetActive(widget, value);
	}

	public static UILabel SetLabel(this UILabel uiLabel, string text, UIColor color = null)
	{
		return UIUtil.SetLabel(uiLabel, text, color);
	}

	public static UILabel SetLabel(this UILabel uiLabel, int stringID, UIColor color = null)
	{
		return UIUtil.SetLabel(uiLabel, stringID, color);
	}

	public static UILabel SetLabel(this GameObject goRoot, string gameObjectName, int stringID, UIColor color = null)
	{
		return UIUtil.SetLabel(goRoot, gameObjectName, stringID, color);
	}

	public static void SetColor(this UIWidget widget, Color color)
	{
		UIUtil.SetColor(widget, color);
	}
}
