// Small working replacement for the NGUI widget kit: UIButtonColor, tints a widget by the button state
// (normal, hover, pressed, disabled). The colour changes at once, without a tween.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	/// <summary>The object whose widget is tinted (this object when none is set).</summary>
	[System.NonSerialized] public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	protected Color mStartingColor;
	protected Color mDefaultColor;
	protected bool mInitDone = false;
	protected UIWidget mWidget;
	protected State mState = State.Normal;

	public State state { get { return mState; } set { SetState(value, false); } }

	public Color defaultColor
	{
		get
		{
			if (!mInitDone) OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			if (mState == State.Normal) UpdateColor(true);
		}
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	public void ResetDefaultColor() { defaultColor = mStartingColor; }

	public void CacheDefaultColor() { if (!mInitDone) OnInit(); }

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = NGUITools.GetExisting<UIWidget>(tweenTarget);
		if (mWidget != null)
		{
			mDefaultColor = mWidget.color;
			mStartingColor = mDefaultColor;
		}
		else
		{
			mDefaultColor = Color.white;
			mStartingColor = Color.white;
		}
	}

	protected virtual void OnEnable()
	{
		if (mInitDone) UpdateColor(true);
	}

	protected virtual void OnDisable()
	{
		// Only the colour is reset here and mState keeps its value, so OnEnable brings back a
		// hover or pressed tint. NGUI sets the state back to Normal on disable.
		if (mInitDone && mWidget != null) mWidget.color = mDefaultColor;
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		if (!mInitDone) OnInit();
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	protected virtual void OnHover(bool isOver)
	{
		if (!isEnabled) return;
		if (!mInitDone) OnInit();
		SetState(isOver ? State.Hover : State.Normal, false);
	}

	protected virtual void OnDragOver() { if (isEnabled) SetState(State.Pressed, false); }
	protected virtual void OnDragOut() { if (isEnabled) SetState(State.Normal, false); }

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone)
		{
			mInitDone = true;
			OnInit();
		}
		if (mState != state)
		{
			mState = state;
			UpdateColor(instant);
		}
	}

	/// <summary>
	/// The instant argument is not read. NGUI fades to the new colour over duration unless instant
	/// is true.
	/// </summary>
	public void UpdateColor(bool instant)
	{
		if (mWidget == null) return;
		switch (mState)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}
}
