// Small working replacement for the NGUI widget kit: UIWidget, a rectangle with colour, alpha, depth,
// size and pivot. Nothing is drawn; the values are kept and used for layout.
using UnityEngine;

/// <summary>
/// Size changes pass through SetDimensions, which applies keepAspectRatio and raises each side to
/// at least minWidth and minHeight. Only on a real change does it run OnDimensionsChangedInternal,
/// MarkAsChanged and onChange, in that order. OnAnchor sets the size from the anchored edges in the
/// same way. The corners come from drawingDimensions, which places the rectangle around the
/// transform by the pivot offset.
/// </summary>
public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public delegate void OnDimensionsChanged();
	public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset);

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;
	protected UIPanel mPanel;
	protected Material mMat;
	protected Texture mTex;
	protected Shader mShader;

	public OnDimensionsChanged onChange;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;
	public bool autoResizeBoxCollider = false;
	public bool hideIfOffScreen = false;
	public bool fillGeometry = true;

	public Color color
	{
		get { return mColor; }
		set
		{
			if (mColor != value)
			{
				mColor = value;
				MarkAsChanged();
			}
		}
	}

	public override float alpha
	{
		get { return mColor.a; }
		set
		{
			if (mColor.a != value)
			{
				mColor.a = value;
				MarkAsChanged();
			}
		}
	}

	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; } }

	public bool hasVertices { get { return isVisible && width > 0 && height > 0; } }

	public int width
	{
		get { return mWidth; }
		set { SetDimensions(value, mHeight); }
	}

	public int height
	{
		get { return mHeight; }
		set { SetDimensions(mWidth, value); }
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int raycastDepth { get { UIPanel p = panel; return p != null ? mDepth + p.depth * 1000 : mDepth; } }

	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot != value)
			{
				// The corners stay where they are: the transform moves to the new pivot.
				Vector3 before = cachedTransform.localPosition - (Vector3)LocalPivotShift(mPivot);
				mPivot = value;
				cachedTransform.localPosition = before + (Vector3)LocalPivotShift(mPivot);
				MarkAsChanged();
			}
		}
	}

	public Pivot rawPivot { get { return mPivot; } set { mPivot = value; } }

	Vector2 LocalPivotShift(Pivot pv)
	{
		Vector2 po = NGUIMath.GetPivotOffset(pv);
		Vector3 s = cachedTransform.localScale;
		return new Vector2(po.x * mWidth * s.x, po.y * mHeight * s.y);
	}

	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public virtual Vector4 border { get { return Vector4.zero; } set { } }

	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 offset = pivotOffset;
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
		}
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 d = drawingDimensions;
			return new Vector3[]
			{
				new Vector3(d.x, d.y),
				new Vector3(d.x, d.w),
				new Vector3(d.z, d.w),
				new Vector3(d.z, d.y),
			};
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

	public Bounds CalculateBounds() { return CalculateBounds(null); }

	public Bounds CalculateBounds(Transform relativeParent)
	{
		Vector3[] c = relativeParent == null ? localCorners : worldCorners;
		if (relativeParent != null) for (int i = 0; i < 4; ++i) c[i] = relativeParent.InverseTransformPoint(c[i]);
		Bounds b = new Bounds(c[0], Vector3.zero);
		for (int i = 1; i < 4; ++i) b.Encapsulate(c[i]);
		return b;
	}

	public virtual Material material { get { return mMat; } set { mMat = value; } }
	public virtual Texture mainTexture { get { return mTex; } set { mTex = value; } }
	public virtual Shader shader { get { return mShader; } set { mShader = value; } }

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(cachedTransform);
			return mPanel;
		}
		set { mPanel = value; }
	}

	public void SetDimensions(int w, int h)
	{
		if (keepAspectRatio == AspectRatioSource.BasedOnWidth) h = Mathf.RoundToInt(w / aspectRatio);
		else if (keepAspectRatio == AspectRatioSource.BasedOnHeight) w = Mathf.RoundToInt(h * aspectRatio);
		w = Mathf.Max(w, minWidth);
		h = Mathf.Max(h, minHeight);
		if (mWidth != w || mHeight != h)
		{
			mWidth = w;
			mHeight = h;
			if (keepAspectRatio == AspectRatioSource.Free && mHeight != 0) aspectRatio = (float)mWidth / mHeight;
			OnDimensionsChangedInternal();
			MarkAsChanged();
			if (onChange != null) onChange();
		}
	}

	protected virtual void OnDimensionsChangedInternal() { }

	public override void SetRect(float x, float y, float width, float height)
	{
		Vector2 po = pivotOffset;
		float fx = Mathf.Floor(x + width * po.x);
		float fy = Mathf.Floor(y + height * po.y);
		cachedTransform.localPosition = new Vector3(fx, fy, cachedTransform.localPosition.z);
		SetDimensions(Mathf.RoundToInt(width), Mathf.RoundToInt(height));
	}

	/// <summary>
	/// Empty in this stub; in NGUI it flags the widget so that its panel rebuilds the geometry.
	/// </summary>
	public virtual void MarkAsChanged() { }

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = cachedTransform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		cachedTransform.localPosition = pos;
	}

	/// <summary>
	/// Does nothing here; NGUI's version fits the widget's collider to its dimensions.
	/// </summary>
	public void ResizeCollider() { }

	protected override void OnAnchor()
	{
		Transform trans = cachedTransform;
		Transform parent = trans.parent;
		Vector3 pos = trans.localPosition;
		Vector2 pvt = pivotOffset;
		float lt = pos.x - pvt.x * mWidth;
		float rt = lt + mWidth;
		float bt = pos.y - pvt.y * mHeight;
		float tt = bt + mHeight;

		if (leftAnchor.target != null)
		{
			Vector3[] sides = GetSides(leftAnchor, parent);
			lt = NGUIMath.Lerp(sides[0].x, sides[2].x, leftAnchor.relative) + leftAnchor.absolute;
		}
		if (rightAnchor.target != null)
		{
			Vector3[] sides = GetSides(rightAnchor, parent);
			rt = NGUIMath.Lerp(sides[0].x, sides[2].x, rightAnchor.relative) + rightAnchor.absolute;
		}
		if (bottomAnchor.target != null)
		{
			Vector3[] sides = GetSides(bottomAnchor, parent);
			bt = NGUIMath.Lerp(sides[3].y, sides[1].y, bottomAnchor.relative) + bottomAnchor.absolute;
		}
		if (topAnchor.target != null)
		{
			Vector3[] sides = GetSides(topAnchor, parent);
			tt = NGUIMath.Lerp(sides[3].y, sides[1].y, topAnchor.relative) + topAnchor.absolute;
		}

		int w = Mathf.FloorToInt(rt - lt + 0.5f);
		int h = Mathf.FloorToInt(tt - bt + 0.5f);
		if (keepAspectRatio != AspectRatioSource.Free && aspectRatio != 0f)
		{
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight) w = Mathf.RoundToInt(h * aspectRatio);
			else h = Mathf.RoundToInt(w / aspectRatio);
		}
		if (w < minWidth) w = minWidth;
		if (h < minHeight) h = minHeight;

		Vector3 newPos = new Vector3(Mathf.Lerp(lt, rt, pvt.x), Mathf.Lerp(bt, tt, pvt.y), pos.z);
		newPos.x = Mathf.Round(newPos.x);
		newPos.y = Mathf.Round(newPos.y);
		if ((trans.localPosition - newPos).sqrMagnitude > 0.001f) trans.localPosition = newPos;
		if (mWidth != w || mHeight != h)
		{
			mWidth = w;
			mHeight = h;
			OnDimensionsChangedInternal();
			MarkAsChanged();
			if (onChange != null) onChange();
		}
	}

	public void CheckLayer() { }

	public override void ParentHasChanged() { mPanel = null; }

	public void AutoResize() { }

	/// <summary>
	/// Compares depth only, unlike NGUI, which orders by the widgets' panels first and compares
	/// depth only within one panel.
	/// </summary>
	public static int FullCompareFunc(UIWidget left, UIWidget right) { return left.mDepth.CompareTo(right.mDepth); }
}
