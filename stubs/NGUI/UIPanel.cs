// Small working replacement for the NGUI widget kit: UIPanel, a group of widgets with its own alpha, depth
// and clipping rectangle. Nothing is drawn; clip region and constraint arithmetic work as NGUI's.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public enum RenderQueue { Automatic, StartAt, Explicit }

	public delegate void OnGeometryUpdated();
	public delegate void OnClippingMoved(UIPanel panel);

	static public List<UIPanel> list = new List<UIPanel>();

	public OnGeometryUpdated onGeometryUpdated;
	public OnClippingMoved onClipMove;
	public bool showInPanelTool = true;
	public bool generateNormals = false;
	public bool widgetsAreStatic = false;
	public bool cullWhileDragging = true;
	public bool alwaysOnScreen = false;
	public bool anchorOffset = false;
	public bool softBorderPadding = true;
	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] int mSortingOrder = 0;
	[SerializeField] string mSortingLayerName;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth != value)
			{
				mDepth = value;
				list.Sort(CompareFunc);
			}
		}
	}

	public int sortingOrder { get { return mSortingOrder; } set { mSortingOrder = value; } }
	public string sortingLayerName { get { return mSortingLayerName; } set { mSortingLayerName = value; } }

	static public int CompareFunc(UIPanel a, UIPanel b)
	{
		if (a != b && a != null && b != null)
		{
			if (a.mDepth < b.mDepth) return -1;
			if (a.mDepth > b.mDepth) return 1;
		}
		return 0;
	}

	public int width { get { return Mathf.RoundToInt(GetViewSize().x); } }
	public int height { get { return Mathf.RoundToInt(GetViewSize().y); } }

	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	public bool hasClipping { get { return mClipping == UIDrawCall.Clipping.SoftClip || mClipping == UIDrawCall.Clipping.TextureMask; } }
	public bool hasCumulativeClipping { get { return hasClipping; } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (Mathf.Abs(mClipOffset.x - value.x) > 0.001f || Mathf.Abs(mClipOffset.y - value.y) > 0.001f)
			{
				mClipOffset = value;
				if (onClipMove != null) onClipMove(this);
			}
		}
	}

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set
		{
			if (mClipRange != value)
			{
				mClipRange = value;
				if (onClipMove != null) onClipMove(this);
			}
		}
	}

	/// <summary>NGUI's older name: the clip region with the offset applied.</summary>
	public Vector4 clipRange
	{
		get { return finalClipRegion; }
		set { baseClipRegion = value; }
	}

	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = GetViewSize();
			if (mClipping != UIDrawCall.Clipping.None)
				return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
			return new Vector4(0f, 0f, size.x, size.y);
		}
	}

	public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 cr = finalClipRegion;
			float x0 = cr.x - 0.5f * cr.z, y0 = cr.y - 0.5f * cr.w, x1 = x0 + cr.z, y1 = y0 + cr.w;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			Transform t = cachedTransform;
			for (int i = 0; i < 4; ++i) c[i] = t.TransformPoint(c[i]);
			return c;
		}
	}

	public Vector2 GetViewSize()
	{
		if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		UIRoot rt = root;
		if (rt != null) return new Vector2(rt.activeHeight * NGUITools.screenSize.x / Mathf.Max(1f, NGUITools.screenSize.y), rt.activeHeight);
		return NGUITools.screenSize;
	}

	public Vector2 GetWindowSize() { return GetViewSize(); }

	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		float offsetX = cr.z * 0.5f;
		float offsetY = cr.w * 0.5f;
		Vector2 minRect = new Vector2(min.x, min.y);
		Vector2 maxRect = new Vector2(max.x, max.y);
		Vector2 minArea = new Vector2(cr.x - offsetX, cr.y - offsetY);
		Vector2 maxArea = new Vector2(cr.x + offsetX, cr.y + offsetY);
		if (softBorderPadding && mClipping == UIDrawCall.Clipping.SoftClip)
		{
			minArea.x += mClipSoftness.x;
			minArea.y += mClipSoftness.y;
			maxArea.x -= mClipSoftness.x;
			maxArea.y -= mClipSoftness.y;
		}
		return NGUIMath.ConstrainRect(minRect, maxRect, minArea, maxArea);
	}

	public bool ConstrainTargetToBounds(Transform target, ref Bounds targetBounds, bool immediate)
	{
		Vector3 min = targetBounds.min, max = targetBounds.max;
		Vector3 offset = CalculateConstrainOffset(min, max);
		if (offset.sqrMagnitude > 0f)
		{
			if (immediate)
			{
				target.localPosition += offset;
				targetBounds.center += offset;
				SpringPosition sp = NGUITools.GetExisting<SpringPosition>(target.gameObject);
				if (sp != null) sp.enabled = false;
			}
			else
			{
				SpringPosition sp = SpringPosition.Begin(target.gameObject, target.localPosition + offset, 13f);
				sp.ignoreTimeScale = true;
				sp.worldSpace = false;
			}
			return true;
		}
		return false;
	}

	public bool ConstrainTargetToBounds(Transform target, bool immediate)
	{
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(cachedTransform, target);
		return ConstrainTargetToBounds(target, ref bounds, immediate);
	}

	/// <summary>Whether the world position is inside the clipped area.</summary>
	public bool IsVisible(Vector3 worldPos)
	{
		if (mAlpha < 0.001f) return false;
		if (mClipping == UIDrawCall.Clipping.None || mClipping == UIDrawCall.Clipping.ConstrainButDontClip) return true;
		Vector3[] c = worldCorners;
		Vector3 p = cachedTransform.InverseTransformPoint(worldPos);
		Vector3 a = cachedTransform.InverseTransformPoint(c[0]), b = cachedTransform.InverseTransformPoint(c[2]);
		return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y;
	}

	public bool IsVisible(UIWidget w)
	{
		if (w == null || !w.enabled || !w.gameObject.activeInHierarchy) return false;
		if (mClipping == UIDrawCall.Clipping.None || mClipping == UIDrawCall.Clipping.ConstrainButDontClip) return true;
		Vector3[] corners = w.worldCorners;
		Vector3 center = (corners[0] + corners[2]) * 0.5f;
		return IsVisible(center);
	}

	public void SetRect(float x, float y, float width, float height, bool unused)
	{
		mClipRange = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
	}

	/// <summary>The closest panel above this one.</summary>
	public UIPanel parentPanel
	{
		get
		{
			Transform t = cachedTransform.parent;
			if (t == null) return null;
			// The UI root prefab holds the root panel; a root made from a prefab blank supplies it.
			UIPanel p = NGUITools.FindInParents<UIPanel>(t);
			return p != null ? p : t.root.GetComponent<UIPanel>();
		}
	}

	/// <summary>
	/// These four are empty in this stub, and onGeometryUpdated is never raised. In NGUI they
	/// rebuild, mark or sort the panel's draw calls and widgets.
	/// </summary>
	public void Refresh() { }
	public void RebuildAllDrawCalls() { }
	public void SetDirty() { }
	public void SortWidgets() { }

	static public UIPanel Find(Transform trans) { return NGUITools.FindInParents<UIPanel>(trans); }

	void OnEnable()
	{
		if (!list.Contains(this))
		{
			list.Add(this);
			list.Sort(CompareFunc);
		}
	}

	void OnDisable() { list.Remove(this); }
}
