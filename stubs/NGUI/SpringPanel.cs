// Small working replacement for the NGUI widget kit: SpringPanel, springs a scroll view's panel to a target
// position each frame (moving the clip offset with it) and runs onFinished when it arrives.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	static public SpringPanel current;

	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIPanel mPanel;
	Transform mTrans;
	UIScrollView mDrag;

	void Start()
	{
		mPanel = NGUITools.GetExisting<UIPanel>(gameObject);
		mDrag = NGUITools.GetExisting<UIScrollView>(gameObject);
		mTrans = transform;
	}

	void Update() { AdvanceTowardsPosition(); }

	protected virtual void AdvanceTowardsPosition()
	{
		if (mTrans == null) Start();
		float delta = Time.unscaledDeltaTime;
		bool trigger = false;
		Vector3 before = mTrans.localPosition;
		Vector3 after = NGUIMath.SpringLerp(mTrans.localPosition, target, strength, delta);

		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
			trigger = true;
		}
		mTrans.localPosition = after;

		Vector3 offset = after - before;
		if (mPanel != null)
		{
			Vector2 cr = mPanel.clipOffset;
			cr.x -= offset.x;
			cr.y -= offset.y;
			mPanel.clipOffset = cr;
		}

		if (mDrag != null) mDrag.UpdateScrollbars(false);

		if (trigger && onFinished != null)
		{
			current = this;
			try { onFinished(); }
			finally { current = null; }
		}
	}

	static public SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = NGUITools.GetExisting<SpringPanel>(go);
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	static public SpringPanel Stop(GameObject go)
	{
		SpringPanel sp = NGUITools.GetExisting<SpringPanel>(go);
		if (sp != null && sp.enabled)
		{
			sp.enabled = false;
			if (sp.onFinished != null) sp.onFinished();
		}
		return sp;
	}
}
