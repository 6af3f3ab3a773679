// Small working replacement for the NGUI widget kit: UIToggle, a checkbox or a radio button of a group.
// It keeps its value, turns the other toggles of its group off, shows or hides its active sprite and
// runs onChange while UIToggle.current is this toggle when its value changes (a tap or code setting it),
// not at its Start, which only shows the state it was given.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	static public BetterList<UIToggle> list = new BetterList<UIToggle>();
	static public UIToggle current;

	public delegate bool Validate(bool choice);

	public int group = 0;
	public UIWidget activeSprite;
	public bool invertSpriteState = false;
	public bool startsActive = false;
	public bool instantTween = false;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public Validate validator;

	bool mIsActive = true;
	bool mStarted = false;
	bool mColliderEnabled = true;

	public virtual bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone || !mStarted) Set(value, true);
		}
	}

	/// <summary>Whether the toggle takes taps (it has no collider in this stand-in; the flag is kept).</summary>
	public bool isColliderEnabled
	{
		get { return mColliderEnabled; }
		set { mColliderEnabled = value; }
	}

	static public UIToggle GetActiveToggle(int group)
	{
		for (int i = 0; i < list.size; ++i)
		{
			UIToggle toggle = list[i];
			if (toggle != null && toggle.group == group && toggle.mIsActive) return toggle;
		}
		return null;
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	protected virtual void OnDisable() { list.Remove(this); }

	public void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		bool instant = instantTween;
		instantTween = true;
		Set(startsActive, false);
		instantTween = instant;
	}

	void OnClick()
	{
		if (enabled && isColliderEnabled && UICamera.currentTouchID != -2) value = !value;
	}

	public virtual void Set(bool state, bool notify = true)
	{
		if (validator != null && !validator(state)) return;

		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			if (activeSprite != null) activeSprite.alpha = invertSpriteState ? (state ? 0f : 1f) : (state ? 1f : 0f);
		}
		else if (mIsActive != state)
		{
			if (group != 0 && state)
			{
				for (int i = 0, imax = list.size; i < imax; )
				{
					UIToggle cb = list[i];
					if (cb != this && cb.group == group) cb.Set(false, true);
					if (list.size != imax)
					{
						imax = list.size;
						i = 0;
					}
					else ++i;
				}
			}

			mIsActive = state;

			if (activeSprite != null) activeSprite.alpha = invertSpriteState ? (state ? 0f : 1f) : (state ? 1f : 0f);

			if (notify && current == null)
			{
				UIToggle tog = current;
				current = this;
				try { if (EventDelegate.IsValid(onChange)) EventDelegate.Execute(onChange); }
				finally { current = tog; }
			}
		}
	}
}
