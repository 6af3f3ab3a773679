// Small working replacement for the NGUI widget kit: TweenAlpha, tweens the alpha of the widget or panel
// on its object (or the first one below it).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	bool mCached = false;
	UIRect mRect;

	void Cache()
	{
		mCached = true;
		mRect = NGUITools.GetExisting<UIRect>(gameObject);
		if (mRect == null)
		{
			UIRect[] rects = GetComponentsInChildren<UIRect>(true);
			if (rects.Length > 0) mRect = rects[0];
		}
	}

	public float value
	{
		get
		{
			if (!mCached) Cache();
			return mRect != null ? mRect.alpha : 1f;
		}
		set
		{
			if (!mCached) Cache();
			if (mRect != null) mRect.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	static public TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration, delay);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}
