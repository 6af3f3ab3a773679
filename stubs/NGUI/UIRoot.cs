// Small working replacement for the NGUI widget kit: UIRoot, the top of a UI hierarchy that sets the
// virtual screen height the widgets are laid out in.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }
	public enum Constraint { Fit, Fill, FitWidth, FitHeight }

	static public List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.Flexible;
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
	public bool fitWidth = false;
	public bool fitHeight = true;
	/// <summary>
	/// In this stub the Flexible height never applies adjustByDPI, which NGUI's UIRoot does.
	/// </summary>
	public bool adjustByDPI = false;
	public bool shrinkPortraitUI = false;

	public Constraint constraint
	{
		get
		{
			if (fitWidth) return fitHeight ? Constraint.Fit : Constraint.FitWidth;
			return fitHeight ? Constraint.FitHeight : Constraint.Fill;
		}
	}

	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.Flexible)
			{
				int h = Mathf.RoundToInt(NGUITools.screenSize.y);
				return h < minimumHeight ? minimumHeight : (h > maximumHeight ? maximumHeight : h);
			}
			Vector2 screen = NGUITools.screenSize;
			float aspect = screen.x / Mathf.Max(1f, screen.y);
			float initialAspect = (float)manualWidth / manualHeight;
			switch (constraint)
			{
				case Constraint.FitWidth: return Mathf.RoundToInt(manualWidth / aspect);
				case Constraint.Fit: return (initialAspect > aspect) ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
				case Constraint.Fill: return (initialAspect < aspect) ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
			}
			return manualHeight;
		}
	}

	public float pixelSizeAdjustment
	{
		get
		{
			int height = Mathf.RoundToInt(NGUITools.screenSize.y);
			return height == -1 ? 1f : GetPixelSizeAdjustment(height);
		}
	}

	static public float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return (root != null) ? root.pixelSizeAdjustment : 1f;
	}

	public float GetPixelSizeAdjustment(int height)
	{
		height = Mathf.Max(2, height);
		if (scalingStyle == Scaling.Constrained) return (float)activeHeight / height;
		if (height < minimumHeight) return (float)minimumHeight / height;
		if (height > maximumHeight) return (float)maximumHeight / height;
		return 1f;
	}

	/// <summary>
	/// The updateAnchors argument is ignored in this stub, and the scale is set only from Start.
	/// NGUI's UIRoot calls UpdateScale every Update and broadcasts UpdateAnchors when the scale
	/// changes.
	/// </summary>
	public void UpdateScale(bool updateAnchors = true)
	{
		float size = activeHeight;
		if (size > 0f)
		{
			float s = 2f / size;
			Vector3 ls = transform.localScale;
			if (!(Mathf.Abs(ls.x - s) <= float.Epsilon) || !(Mathf.Abs(ls.y - s) <= float.Epsilon) || !(Mathf.Abs(ls.z - s) <= float.Epsilon))
				transform.localScale = new Vector3(s, s, s);
		}
	}

	void Awake() { list.Add(this); }
	void OnDestroy() { list.Remove(this); }
	void Start() { UpdateScale(); }
}
