using UnityEngine;

/// <summary>
/// The UIUtil setters called on the widget, button or root itself (label.SetLabel(id),
/// sprite.SetActive(false), root.SetLabel("Label_Name", id), root.GetPrefab<T>(prefab),
/// strings.SetLabel(index, id) for StringUIs.SetLabel(strings, index, id)); each checks
/// for null as UIUtil does.
/// </summary>
public static class UIUtilExtension
{
	public static void SetActive(this MonoBehaviour component, bool value)
	{
		UIUtil.SetActive(component, value);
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

	public static UITexture SetTexture(this UITexture uiTexture, Texture2D tex2D, bool bRefreshPixel = false)
	{
		return UIUtil.SetTexture(uiTexture, tex2D, bRefreshPixel);
	}

	public static T GetPrefab<T>(this GameObject goRoot, Component prefab, bool force = false) where T : Component
	{
		return UIUtil.GetPrefab<T>(goRoot, null != prefab ? prefab.gameObject : null, force);
	}

	public static bool SetLabel(this Unit.StringUIs ui, int index, int numText, UIColor color = null)
	{
		return Unit.StringUIs.SetLabel(ui, index, numText, color);
	}

	public static bool SetLabel(this Unit.StringUIs ui, int index, string strText, UIColor color = null)
	{
		return Unit.StringUIs.SetLabel(ui, index, strText, color);
	}
}
