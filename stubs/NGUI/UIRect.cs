// Small working replacement for the NGUI widget kit: UIRect, the base of widgets and panels (alpha, parent
// chain, corners, and the four anchors that place a widget's sides relative to another rect).
using UnityEngine;

public class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		Transform mTarget;
		public float relative = 0f;
		public int absolute = 0;
		[System.NonSerialized] public UIRect rect;
		[System.NonSerialized] public Camera targetCam;

		/// <summary>What the side follows (kept out of serialization so an empty prefab leaves it unanchored).</summary>
		public Transform target { get { return mTarget; } set { mTarget = value; rect = value != null ? NGUITools.GetExisting<UIRect>(value.gameObject) : null; } }

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			Set(relative, absolute);
		}
	}

	public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public bool isFullyAnchored { get { return leftAnchor.target != null && rightAnchor.target != null && topAnchor.target != null && bottomAnchor.target != null; } }

	public virtual bool isAnchoredHorizontally { get { return leftAnchor.target != null || rightAnchor.target != null; } }
	public virtual bool isAnchoredVertically { get { return bottomAnchor.target != null || topAnchor.target != null; } }

	public bool isAnchored { get { return isAnchoredHorizontally || isAnchoredVertically; } }

	public void SetAnchor(Transform t)
	{
		leftAnchor.target = t;
		rightAnchor.target = t;
		topAnchor.target = t;
		bottomAnchor.target = t;
		ResetAnchors();
		UpdateAnchors();
	}

	public void SetAnchor(GameObject go) { SetAnchor(go != null ? go.transform : null); }

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.target = t; rightAnchor.target = t; topAnchor.target = t; bottomAnchor.target = t;
		leftAnchor.relative = 0f; rightAnchor.relative = 1f; bottomAnchor.relative = 0f; topAnchor.relative = 1f;
		leftAnchor.absolute = left; rightAnchor.absolute = right; bottomAnchor.absolute = bottom; topAnchor.absolute = top;
		UpdateAnchors();
	}

	public void SetAnchor(GameObject go, float left, int leftOffset, float bottom, int bottomOffset, float right, int rightOffset, float top, int topOffset)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.target = t; rightAnchor.target = t; topAnchor.target = t; bottomAnchor.target = t;
		leftAnchor.relative = left; rightAnchor.relative = right; bottomAnchor.relative = bottom; topAnchor.relative = top;
		leftAnchor.absolute = leftOffset; rightAnchor.absolute = rightOffset; bottomAnchor.absolute = bottomOffset; topAnchor.absolute = topOffset;
		UpdateAnchors();
	}

	public void SetAnchor(float left, int leftOffset, float bottom, int bottomOffset, float right, int rightOffset, float top, int topOffset)
	{
		Transform t = cachedTransform.parent;
		SetAnchor(t != null ? t.gameObject : null, left, leftOffset, bottom, bottomOffset, right, rightOffset, top, topOffset);
	}

	public void ResetAnchors()
	{
		leftAnchor.rect = leftAnchor.target != null ? NGUITools.GetExisting<UIRect>(leftAnchor.target.gameObject) : null;
		rightAnchor.rect = rightAnchor.target != null ? NGUITools.GetExisting<UIRect>(rightAnchor.target.gameObject) : null;
		bottomAnchor.rect = bottomAnchor.target != null ? NGUITools.GetExisting<UIRect>(bottomAnchor.target.gameObject) : null;
		topAnchor.rect = topAnchor.target != null ? NGUITools.GetExisting<UIRect>(topAnchor.target.gameObject) : null;
	}

	public void ResetAndUpdateAnchors()
	{
		ResetAnchors();
		UpdateAnchors();
	}

	public void UpdateAnchors() { if (isAnchored) OnAnchor(); }

	/// <summary>Places the rect from its anchors.</summary>
	protected virtual void OnAnchor() { }

	/// <summary>The sides (left, top, right, bottom midpoints) of the anchor's target in the space of relativeTo.</summary>
	protected Vector3[] GetSides(AnchorPoint ap, Transform relativeTo)
	{
		Vector3[] c;
		if (ap.rect == null && ap.target != null) ap.rect = NGUITools.GetExisting<UIRect>(ap.target.gameObject);
		if (ap.rect != null) c = ap.rect.worldCorners;
		else { Vector3 p = ap.target.position; c = new Vector3[] { p, p, p, p }; }
		Vector3[] sides = new Vector3[]
		{
			Vector3.Lerp(c[0], c[1], 0.5f),
			Vector3.Lerp(c[1], c[2], 0.5f),
			Vector3.Lerp(c[2], c[3], 0.5f),
			Vector3.Lerp(c[3], c[0], 0.5f),
		};
		if (relativeTo != null) for (int i = 0; i < 4; ++i) sides[i] = relativeTo.InverseTransformPoint(sides[i]);
		return sides;
	}

	protected virtual void Start()
	{
		mStarted = true;
		if (isAnchored) { ResetAnchors(); UpdateAnchors(); }
	}

	protected virtual void Update()
	{
		if (updateAnchors == AnchorUpdate.OnUpdate && isAnchored) UpdateAnchors();
	}
	protected GameObject mGo;
	protected Transform mTrans;
	protected bool mStarted = false;

	public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>
	/// On its own a UIRect here reports alpha 1 and ignores assignments. In NGUI each kind of rect
	/// supplies its own alpha.
	/// </summary>
	public virtual float alpha { get { return 1f; } set { } }

	/// <summary>Alpha multiplied by the alpha of every rect above it.</summary>
	public float finalAlpha { get { return CalculateFinalAlpha(0); } }

	public virtual float CalculateFinalAlpha(int frameID)
	{
		UIRect p = parent;
		return p != null ? alpha * p.CalculateFinalAlpha(frameID) : alpha;
	}

	/// <summary>The closest rect above this one.</summary>
	public UIRect parent
	{
		get
		{
			Transform t = cachedTransform.parent;
			return t != null ? NGUITools.FindInParents<UIRect>(t) : null;
		}
	}

	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(cachedTransform); } }

	public virtual Vector3[] localCorners { get { return new Vector3[4]; } }

	public virtual Vector3[] worldCorners
	{
		get
		{
			Vector3 p = cachedTransform.position;
			return new Vector3[] { p, p, p, p };
		}
	}

	/// <summary>
	/// Empty in this stub. In NGUI, Invalidate marks cached alpha for recalculation and
	/// ParentHasChanged looks up the parent again after the hierarchy changes.
	/// </summary>
	public virtual void Invalidate(bool includeChildren) { }

	public virtual void ParentHasChanged() { }

	public virtual void SetRect(float x, float y, float width, float height) { }
}
