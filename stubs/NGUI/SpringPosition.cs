// Small working replacement for the NGUI widget kit: SpringPosition, springs a transform to a target
// position each frame and runs onFinished when it arrives.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	static public SpringPosition current;

	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public bool ignoreTimeScale = false;
	public bool updateScrollView = false;
	public OnFinished onFinished;

	Transform mTrans;
	float mThreshold = 0f;
	UIScrollView mSv;

	void Start()
	{
		mTrans = transform;
		if (updateScrollView) mSv = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	void Update()
	{
		if (mTrans == null) Start();
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		Vector3 now = worldSpace ? mTrans.position : mTrans.localPosition;
		if (mThreshold == 0f) mThreshold = (target - now).sqrMagnitude * 0.001f;
		now = NGUIMath.SpringLerp(now, target, strength, delta);
		bool done = mThreshold >= (target - now).sqrMagnitude;
		if (done) now = target;
		if (worldSpace) mTrans.position = now;
		else mTrans.localPosition = now;
		if (mSv != null) mSv.UpdateScrollbars(true);
		if (done)
		{
			enabled = false;
			current = this;
			try { if (onFinished != null) onFinished(); }
			finally { current = null; }
		}
	}

	static public SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = NGUITools.GetExisting<SpringPosition>(go);
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.mThreshold = 0f;
		if (!sp.enabled) sp.enabled = true;
		return sp;
	}
}
