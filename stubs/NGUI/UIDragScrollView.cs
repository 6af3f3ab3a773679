// Small working replacement for the NGUI widget kit: UIDragScrollView, passes press, drag and scroll on an
// item to the scroll view it belongs to.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	/// <summary>The scroll view this item drags (found among its parents when not set).</summary>
	[System.NonSerialized] public UIScrollView scrollView;

	Transform mTrans;
	UIScrollView mScroll;
	bool mAutoFind = false;
	bool mStarted = false;

	void OnEnable()
	{
		mTrans = transform;
		if (scrollView == null || !IsUnder(scrollView)) FindScrollView();
		if (mStarted && (mAutoFind || mScroll == null)) FindScrollView();
	}

	void Start()
	{
		mStarted = true;
		FindScrollView();
	}

	bool IsUnder(UIScrollView sv) { return NGUITools.IsChild(sv.transform, transform); }

	void FindScrollView()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(mTrans != null ? mTrans : transform);
		if (scrollView == null || (mAutoFind && sv != scrollView) || !IsUnder(scrollView))
		{
			scrollView = sv;
			mAutoFind = true;
		}
		else if (scrollView == sv)
		{
			mAutoFind = true;
		}
		mScroll = scrollView;
	}

	void OnDisable()
	{
		if (mScroll != null && NGUITools.GetExisting<UIWrapContent>(mScroll.gameObject) == null) mScroll.Press(false);
	}

	void OnPress(bool pressed)
	{
		if (mAutoFind && mScroll != scrollView)
		{
			mScroll = scrollView;
			mAutoFind = false;
		}
		if (scrollView != null && enabled && NGUITools.GetActive(gameObject)) scrollView.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		if (scrollView != null && NGUITools.GetActive(this)) scrollView.Drag();
	}

	void OnScroll(float delta)
	{
		if (scrollView != null && NGUITools.GetActive(this)) scrollView.Scroll(delta);
	}
}
