// Small working replacement for the NGUI widget kit: UICenterOnChild, springs the scroll view so that the
// child closest to the panel's centre (or a chosen one) ends up in the centre, and reports it.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	/// <summary>
	/// Recenter never reads this value. NGUI uses it to move to the next or previous child after a
	/// drag longer than the threshold.
	/// </summary>
	public float nextPageThreshold = 0f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start() { Recenter(); }
	void OnEnable() { if (mScrollView != null) mScrollView.centerOnChild = this; }
	void OnDisable() { if (mScrollView != null && mScrollView.centerOnChild == this) mScrollView.centerOnChild = null; }

	void FindScrollView()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView != null) mScrollView.centerOnChild = this;
		}
	}

	[ContextMenu("Execute")]
	public void Recenter()
	{
		FindScrollView();
		if (mScrollView == null || mScrollView.panel == null) return;
		Transform trans = transform;
		if (trans.childCount == 0) return;

		Vector3[] corners = mScrollView.panel.worldCorners;
		Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

		float min = float.MaxValue;
		Transform closest = null;
		for (int i = 0, imax = trans.childCount; i < imax; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqrDist = (t.position - panelCenter).sqrMagnitude;
			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
			}
		}
		CenterOn(closest, panelCenter);
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null)
		{
			Transform panelTrans = mScrollView.panel.cachedTransform;
			mCenteredObject = target.gameObject;
			Vector3 cp = panelTrans.InverseTransformPoint(target.position);
			Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
			Vector3 localOffset = cp - cc;
			if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
			if (!mScrollView.canMoveVertically) localOffset.y = 0f;
			localOffset.z = 0f;
			SpringPanel.Begin(mScrollView.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
		}
		else mCenteredObject = null;

		if (onCenter != null) onCenter(mCenteredObject);
	}

	/// <summary>With no scroll view to spring, the target counts as centred at once and the move is finished.</summary>
	void CenterAtOnce(Transform target)
	{
		mCenteredObject = target != null ? target.gameObject : null;
		if (onCenter != null) onCenter(mCenteredObject);
		if (onFinished != null) onFinished();
	}

	public void CenterOn(Transform target)
	{
		FindScrollView();
		// NGUI does nothing here when there is no scroll view or panel. This stub instead reports
		// the target as centred and runs onFinished.
		if (mScrollView != null && mScrollView.panel != null)
		{
			Vector3[] corners = mScrollView.panel.worldCorners;
			Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
			CenterOn(target, panelCenter);
		}
		else CenterAtOnce(target);
	}
}
