// Small working replacement for the NGUI widget kit: UIProgressBar, a 0..1 value (optionally in steps)
// shown by the foreground widget's fill or width; onChange runs while UIProgressBar.current is this bar.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	static public UIProgressBar current;

	public delegate void OnDragFinished();
	public OnDragFinished onDragFinished;
	public Transform thumb;

	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;
	protected bool mStarted = false;
	protected int mFGWidth = -1;
	protected int mFGHeight = -1;

	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public UIWidget foregroundWidget { get { return mFG; } set { if (mFG != value) { mFG = value; mFGWidth = -1; ForceUpdate(); } } }
	public UIWidget backgroundWidget { get { return mBG; } set { if (mBG != value) { mBG = value; ForceUpdate(); } } }
	public FillDirection fillDirection { get { return mFill; } set { if (mFill != value) { mFill = value; ForceUpdate(); } } }

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set { Set(value, true); }
	}

	public float alpha
	{
		get
		{
			if (mFG != null) return mFG.alpha;
			if (mBG != null) return mBG.alpha;
			return 1f;
		}
		set
		{
			if (mFG != null) mFG.alpha = value;
			if (mBG != null) mBG.alpha = value;
		}
	}

	protected bool isHorizontal { get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; } }
	protected bool isInverted { get { return mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom; } }

	public void Set(float val, bool notify = true)
	{
		val = Mathf.Clamp01(val);
		if (mValue == val) return;
		float before = value;
		mValue = val;
		// As NGUI: before Start the value is only kept; Start shows it.
		if (mStarted && before != value)
		{
			if (notify && NGUITools.GetActive(this) && EventDelegate.IsValid(onChange))
			{
				UIProgressBar prev = current;
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = prev; }
			}
			ForceUpdate();
		}
	}

	public void Start()
	{
		mStarted = true;
		ForceUpdate();
	}

	public virtual void ForceUpdate()
	{
		if (mFG == null) return;
		float v = value;
		UIBasicSprite sprite = mFG as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
		{
			if (sprite.fillDirection == UIBasicSprite.FillDirection.Horizontal || sprite.fillDirection == UIBasicSprite.FillDirection.Vertical)
			{
				sprite.fillDirection = isHorizontal ? UIBasicSprite.FillDirection.Horizontal : UIBasicSprite.FillDirection.Vertical;
				sprite.invert = isInverted;
			}
			sprite.fillAmount = v;
		}
		else
		{
			// Here a foreground that is not a filled sprite is resized from the size it had at the
			// first update. NGUI keeps its size and narrows its draw region to the value.
			if (mFGWidth < 0) { mFGWidth = mFG.width; mFGHeight = mFG.height; }
			if (isHorizontal) mFG.width = Mathf.Max(mFG.minWidth, Mathf.RoundToInt(mFGWidth * v));
			else mFG.height = Mathf.Max(mFG.minHeight, Mathf.RoundToInt(mFGHeight * v));
		}
		if (thumb != null && mFG != null)
		{
			Vector3[] c = mFG.worldCorners;
			thumb.position = isHorizontal
				? Vector3.Lerp((c[0] + c[1]) * 0.5f, (c[2] + c[3]) * 0.5f, isInverted ? 1f - v : v)
				: Vector3.Lerp((c[0] + c[3]) * 0.5f, (c[1] + c[2]) * 0.5f, isInverted ? 1f - v : v);
		}
	}
}
