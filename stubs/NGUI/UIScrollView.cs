// Small working replacement for the NGUI widget kit: UIScrollView. Moves its panel's content (the panel's
// transform against its clip offset) by drag, momentum, spring and drag amount, keeps it within the
// content bounds, and reports to its scroll bars and callbacks as NGUI does.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	static public List<UIScrollView> list = new List<UIScrollView>();

	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool constrainOnDrag = false;
	public bool disableDragIfFits = false;
	public bool smoothDragStart = true;
	public bool iOSDragEmulation = true;
	public float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public float dampenStrength = 9f;
	/// <summary>
	/// These scroll-bar fields are NonSerialized in this stub, so bars must be assigned from code.
	/// In NGUI they are serialized fields that can be set in the inspector.
	/// </summary>
	[System.NonSerialized] public UIProgressBar horizontalScrollBar;
	[System.NonSerialized] public UIProgressBar verticalScrollBar;
	/// <summary>
	/// Nothing in this stub reads this field. NGUI's LateUpdate fades the scroll bars in and out
	/// according to this condition.
	/// </summary>
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	[System.NonSerialized] public UICenterOnChild centerOnChild = null;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected Plane mPlane;
	protected Vector3 mLastPos;
	protected bool mPressed = false;
	protected Vector3 mMomentum = Vector3.zero;
	protected float mScroll = 0f;
	protected Bounds mBounds;
	protected bool mCalculatedBounds = false;
	protected bool mShouldMove = false;
	protected bool mIgnoreCallbacks = false;
	protected int mDragID = -10;
	protected Vector2 mDragStartOffset = Vector2.zero;
	protected bool mDragStarted = false;
	[System.NonSerialized] bool mStarted = false;

	public UIPanel panel { get { return mPanel; } }

	public bool isDragging { get { return mPressed && mDragStarted; } }

	public virtual Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				if (mTrans == null) mTrans = transform;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
			}
			return mBounds;
		}
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	public virtual bool shouldMoveHorizontally
	{
		get
		{
			float size = bounds.size.x;
			if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) size += mPanel.clipSoftness.x * 2f;
			return Mathf.RoundToInt(size - mPanel.width) > 0;
		}
	}

	public virtual bool shouldMoveVertically
	{
		get
		{
			float size = bounds.size.y;
			if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) size += mPanel.clipSoftness.y * 2f;
			return Mathf.RoundToInt(size - mPanel.height) > 0;
		}
	}

	protected virtual bool shouldMove
	{
		get
		{
			if (!disableDragIfFits) return true;
			if (mPanel == null) mPanel = NGUITools.GetExisting<UIPanel>(gameObject);
			if (mPanel == null) return true;
			Vector4 clip = mPanel.finalClipRegion;
			Bounds b = bounds;
			float hx = (clip.z == 0f) ? Screen.width : clip.z * 0.5f;
			float hy = (clip.w == 0f) ? Screen.height : clip.w * 0.5f;
			if (canMoveHorizontally)
			{
				if (b.min.x + 0.001f < clip.x - hx) return true;
				if (b.max.x - 0.001f > clip.x + hx) return true;
			}
			if (canMoveVertically)
			{
				if (b.min.y + 0.001f < clip.y - hy) return true;
				if (b.max.y - 0.001f > clip.y + hy) return true;
			}
			return false;
		}
	}

	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; mShouldMove = true; } }

	void Awake()
	{
		mTrans = transform;
		mPanel = NGUITools.GetExisting<UIPanel>(gameObject);
		if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
		if (mPanel.clipping == UIDrawCall.Clipping.None) mPanel.clipping = UIDrawCall.Clipping.ConstrainButDontClip;
		if (movement != Movement.Custom && scrollWheelFactor < 0f) scrollWheelFactor = -scrollWheelFactor;
	}

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
		if (mStarted && Application.isPlaying) CheckScrollbars();
	}

	protected virtual void Start()
	{
		mStarted = true;
		if (Application.isPlaying) CheckScrollbars();
	}

	void CheckScrollbars()
	{
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
		UpdateScrollbars(true);
	}

	void OnDisable() { list.Remove(this); mPressed = false; }

	public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		if (mPanel == null) return false;
		Bounds b = bounds;
		Vector3 constraint = mPanel.CalculateConstrainOffset(b.min, b.max);
		if (!horizontal) constraint.x = 0f;
		if (!vertical) constraint.y = 0f;

		if (constraint.sqrMagnitude > 0.1f)
		{
			if (!instant && dragEffect == DragEffect.MomentumAndSpring)
			{
				Vector3 pos = mTrans.localPosition + constraint;
				pos.x = Mathf.Round(pos.x);
				pos.y = Mathf.Round(pos.y);
				SpringPanel.Begin(mPanel.gameObject, pos, 8f);
			}
			else
			{
				MoveRelative(constraint);
				if (Mathf.Abs(constraint.x) > 0.01f) mMomentum.x = 0;
				if (Mathf.Abs(constraint.y) > 0.01f) mMomentum.y = 0;
				if (Mathf.Abs(constraint.z) > 0.01f) mMomentum.z = 0;
				mScroll = 0f;
			}
			return true;
		}
		return false;
	}

	public void DisableSpring()
	{
		SpringPanel sp = NGUITools.GetExisting<SpringPanel>(gameObject);
		if (sp != null) sp.enabled = false;
	}

	public void UpdateScrollbars() { UpdateScrollbars(true); }

	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		if (mPanel == null) return;
		if (horizontalScrollBar != null || verticalScrollBar != null)
		{
			if (recalculateBounds)
			{
				mCalculatedBounds = false;
				mShouldMove = shouldMove;
			}
			Bounds b = bounds;
			Vector2 bmin = b.min;
			Vector2 bmax = b.max;

			if (horizontalScrollBar != null && bmax.x > bmin.x)
			{
				Vector4 clip = mPanel.finalClipRegion;
				int intViewSize = Mathf.RoundToInt(clip.z);
				if ((intViewSize & 1) != 0) intViewSize -= 1;
				float halfViewSize = Mathf.Round(intViewSize * 0.5f);
				if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) halfViewSize -= mPanel.clipSoftness.x;
				float contentSize = bmax.x - bmin.x;
				float viewSize = halfViewSize * 2f;
				float contentMin = (clip.x - halfViewSize) - bmin.x;
				float contentMax = bmax.x - (clip.x + halfViewSize);
				UpdateScrollbars(horizontalScrollBar, contentMin, contentMax, contentSize, viewSize, false);
			}

			if (verticalScrollBar != null && bmax.y > bmin.y)
			{
				Vector4 clip = mPanel.finalClipRegion;
				int intViewSize = Mathf.RoundToInt(clip.w);
				if ((intViewSize & 1) != 0) intViewSize -= 1;
				float halfViewSize = Mathf.Round(intViewSize * 0.5f);
				if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) halfViewSize -= mPanel.clipSoftness.y;
				float contentSize = bmax.y - bmin.y;
				float viewSize = halfViewSize * 2f;
				float contentMin = (clip.y - halfViewSize) - bmin.y;
				float contentMax = bmax.y - (clip.y + halfViewSize);
				UpdateScrollbars(verticalScrollBar, contentMin, contentMax, contentSize, viewSize, true);
			}
		}
		else if (recalculateBounds)
		{
			mCalculatedBounds = false;
		}
	}

	/// <summary>
	/// This stub sets only the slider's value. NGUI also sets barSize to 1 minus contentPadding
	/// when the slider is a UIScrollBar, so bar handles do not resize here.
	/// </summary>
	protected void UpdateScrollbars(UIProgressBar slider, float contentMin, float contentMax, float contentSize, float viewSize, bool inverted)
	{
		if (slider == null) return;
		mIgnoreCallbacks = true;
		float contentPadding;
		if (viewSize < contentSize)
		{
			contentMin = Mathf.Clamp01(contentMin / contentSize);
			contentMax = Mathf.Clamp01(contentMax / contentSize);
			contentPadding = contentMin + contentMax;
			slider.value = inverted ? ((contentPadding > 0.001f) ? 1f - contentMin / contentPadding : 0f) :
				((contentPadding > 0.001f) ? contentMin / contentPadding : 1f);
		}
		else
		{
			contentMin = Mathf.Clamp01(-contentMin / contentSize);
			contentMax = Mathf.Clamp01(-contentMax / contentSize);
			contentPadding = contentMin + contentMax;
			slider.value = inverted ? ((contentPadding > 0.001f) ? 1f - contentMin / contentPadding : 0f) :
				((contentPadding > 0.001f) ? contentMin / contentPadding : 1f);
		}
		mIgnoreCallbacks = false;
	}

	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (mPanel == null) mPanel = NGUITools.GetExisting<UIPanel>(gameObject);
		if (mPanel == null) return;
		if (mTrans == null) mTrans = transform;

		DisableSpring();

		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = mPanel.finalClipRegion;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;

		if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
		{
			left -= mPanel.clipSoftness.x;
			right += mPanel.clipSoftness.x;
			bottom -= mPanel.clipSoftness.y;
			top += mPanel.clipSoftness.y;
		}

		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);

		if (!updateScrollbars)
		{
			Vector3 pos = mTrans.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			mTrans.localPosition = pos;
		}

		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;

		Vector4 cr = mPanel.baseClipRegion;
		mPanel.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);

		if (updateScrollbars) UpdateScrollbars(mDragID == -10);
	}

	public void InvalidateBounds() { mCalculatedBounds = false; }

	[ContextMenu("Reset Clipping Position")]
	public void ResetPosition()
	{
		if (NGUITools.GetActive(this))
		{
			mCalculatedBounds = false;
			Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
			SetDragAmount(pv.x, 1f - pv.y, false);
			SetDragAmount(pv.x, 1f - pv.y, true);
		}
	}

	public void UpdatePosition()
	{
		if (!mIgnoreCallbacks && (horizontalScrollBar != null || verticalScrollBar != null))
		{
			mIgnoreCallbacks = true;
			mCalculatedBounds = false;
			Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
			float x = (horizontalScrollBar != null) ? horizontalScrollBar.value : pv.x;
			float y = (verticalScrollBar != null) ? verticalScrollBar.value : 1f - pv.y;
			SetDragAmount(x, y, false);
			UpdateScrollbars(true);
			mIgnoreCallbacks = false;
		}
	}

	public void OnScrollBar()
	{
		if (!mIgnoreCallbacks)
		{
			mIgnoreCallbacks = true;
			float x = (horizontalScrollBar != null) ? horizontalScrollBar.value : 0f;
			float y = (verticalScrollBar != null) ? verticalScrollBar.value : 0f;
			SetDragAmount(x, y, false);
			mIgnoreCallbacks = false;
		}
	}

	public virtual void MoveRelative(Vector3 relative)
	{
		mTrans.localPosition += relative;
		Vector2 co = mPanel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		mPanel.clipOffset = co;
		UpdateScrollbars(false);
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Vector3 a = mTrans.InverseTransformPoint(absolute);
		Vector3 b = mTrans.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	public void Press(bool pressed)
	{
		if (UICamera.currentScheme == UICamera.ControlScheme.Controller) return;
		if (smoothDragStart && pressed)
		{
			mDragStarted = false;
			mDragStartOffset = Vector2.zero;
		}
		if (enabled && NGUITools.GetActive(gameObject))
		{
			if (!pressed && mDragID == UICamera.currentTouchID) mDragID = -10;
			mCalculatedBounds = false;
			mShouldMove = shouldMove;
			if (!mShouldMove) return;
			mPressed = pressed;
			if (pressed)
			{
				mMomentum = Vector3.zero;
				mScroll = 0f;
				DisableSpring();
				mLastPos = UICamera.lastWorldPosition;
				mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);
				Vector2 co = mPanel.clipOffset;
				co.x = Mathf.Round(co.x);
				co.y = Mathf.Round(co.y);
				mPanel.clipOffset = co;
				Vector3 v = mTrans.localPosition;
				v.x = Mathf.Round(v.x);
				v.y = Mathf.Round(v.y);
				mTrans.localPosition = v;
				if (!smoothDragStart)
				{
					mDragStarted = true;
					mDragStartOffset = Vector2.zero;
					if (onDragStarted != null) onDragStarted();
				}
			}
			else if (centerOnChild != null)
			{
				centerOnChild.Recenter();
			}
			else
			{
				if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None)
					RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
				if (mDragStarted && onDragFinished != null) onDragFinished();
				if (!mShouldMove && onStoppedMoving != null) onStoppedMoving();
			}
		}
	}

	public void Drag()
	{
		if (UICamera.currentScheme == UICamera.ControlScheme.Controller) return;
		// NGUI's Drag casts a ray from the current camera onto mPlane, offset by mDragStartOffset,
		// and moves by the world-space distance from mLastPos. This stub sets mPlane and mLastPos
		// in Press and stores mDragStartOffset, but never reads any of them.
		if (enabled && NGUITools.GetActive(gameObject) && mShouldMove && UICamera.currentTouch != null)
		{
			if (mDragID == -10) mDragID = UICamera.currentTouchID;
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

			if (smoothDragStart && !mDragStarted)
			{
				mDragStarted = true;
				mDragStartOffset = UICamera.currentTouch.totalDelta;
				if (onDragStarted != null) onDragStarted();
			}

			// Without a screen ray the touch delta (in UI units) moves the content directly.
			Vector3 offset = (Vector3)(UICamera.currentTouch.delta);
			if (offset.x != 0f || offset.y != 0f)
			{
				if (movement == Movement.Horizontal) { offset.y = 0f; offset.z = 0f; }
				else if (movement == Movement.Vertical) { offset.x = 0f; offset.z = 0f; }
				else if (movement == Movement.Unrestricted) { offset.z = 0f; }
				else offset.Scale(new Vector3(customMovement.x, customMovement.y, 0f));
			}

			if (dragEffect == DragEffect.None) mMomentum = Vector3.zero;
			else mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);

			if (iOSDragEmulation && dragEffect == DragEffect.MomentumAndSpring)
			{
				Vector3 constraint = mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
				if (constraint.magnitude > 1f)
				{
					MoveRelative(offset * 0.5f);
					mMomentum *= 0.5f;
				}
				else MoveRelative(offset);
			}
			else MoveRelative(offset);

			if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None && dragEffect != DragEffect.MomentumAndSpring)
				RestrictWithinBounds(true, canMoveHorizontally, canMoveVertically);
		}
	}

	public void Scroll(float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && scrollWheelFactor != 0f)
		{
			DisableSpring();
			mShouldMove |= shouldMove;
			if (Mathf.Sign(mScroll) != Mathf.Sign(delta)) mScroll = 0f;
			mScroll += delta * scrollWheelFactor;
		}
	}

	void LateUpdate()
	{
		if (!Application.isPlaying || mPanel == null) return;
		float delta = Time.unscaledDeltaTime;

		if (!mShouldMove) return;

		if (!mPressed)
		{
			if (mMomentum.magnitude > 0.0001f || mScroll != 0f)
			{
				if (movement == Movement.Horizontal) mMomentum -= mTrans.TransformDirection(new Vector3(mScroll * 0.05f, 0f, 0f));
				else if (movement == Movement.Vertical) mMomentum -= mTrans.TransformDirection(new Vector3(0f, mScroll * 0.05f, 0f));
				else if (movement == Movement.Unrestricted) mMomentum -= mTrans.TransformDirection(new Vector3(mScroll * 0.05f, mScroll * 0.05f, 0f));
				else mMomentum -= mTrans.TransformDirection(new Vector3(mScroll * customMovement.x * 0.05f, mScroll * customMovement.y * 0.05f, 0f));
				mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);

				Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, dampenStrength, delta, true);
				MoveRelative(offset);

				if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None)
				{
					if (NGUITools.GetExisting<SpringPanel>(gameObject) == null || !NGUITools.GetExisting<SpringPanel>(gameObject).enabled)
						RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically);
				}
				if (onMomentumMove != null) onMomentumMove();
			}
			else
			{
				mScroll = 0f;
				mMomentum = Vector3.zero;
				SpringPanel sp = NGUITools.GetExisting<SpringPanel>(gameObject);
				if (sp != null && sp.enabled) return;
				mShouldMove = false;
				if (onStoppedMoving != null) onStoppedMoving();
			}
		}
		else
		{
			mScroll = 0f;
			NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
		}
	}
}
