using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UIUtil setters called on the widget, button or root itself (label.SetLabel(id),
/// sprite.SetActive(false), root.SetLabel("Label_Name", id), root.GetPrefab<T>(prefab),
/// strings.SetLabel(index, id) for StringUIs.SetLabel(strings, index, id)); each checks
/// for null as UIUtil does. grid.FillRows(rows, template, items, apply) makes a list's rows anew.
/// </summary>
public static class UIUtilExtension
{
	/// <summary>
	/// The old rows dropped and the template hidden; then a copy of the template under the grid for
	/// each item, set by apply, and the grid laid out again.
	/// </summary>
	public static void FillRows<TRow, TItem>(this UIGrid grid, List<TRow> rows, TRow template, IEnumerable<TItem> items, Action<TRow, TItem> apply) where TRow : MonoBehaviour
	{
		foreach (TRow row in rows) if (null != row) UnityEngine.Object.Destroy(row.gameObject);
		rows.Clear();
		UIUtil.SetActive(template, false);
		if (null == template || null == grid) return;
		foreach (TItem item in items)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, template.gameObject);
			go.SetActive(true);
			TRow row = go.GetComponent<TRow>();
			apply(row, item);
			rows.Add(row);
		}
		grid.Reposition();
	}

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
