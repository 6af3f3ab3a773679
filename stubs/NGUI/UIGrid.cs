// Small working replacement for the NGUI widget kit: UIGrid. Reposition lays out the active children in
// cells of cellWidth x cellHeight, maxPerLine to a line, horizontally or vertically, sorted as asked,
// placed from the grid's pivot, then runs onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement { Horizontal, Vertical, CellSnap }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool animateSmoothly = false;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	protected bool mReposition = false;
	protected UIPanel mPanel;
	protected bool mInitDone = false;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
		{
			if (sorting == Sorting.Alphabetic) list.Sort(SortByName);
			else if (sorting == Sorting.Horizontal) list.Sort(SortHorizontal);
			else if (sorting == Sorting.Vertical) list.Sort(SortVertical);
			else if (onCustomSort != null) list.Sort(onCustomSort);
			else Sort(list);
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return (index < list.Count) ? list[index] : null;
	}

	public int GetIndex(Transform trans) { return GetChildList().IndexOf(trans); }

	public void AddChild(Transform trans) { AddChild(trans, true); }

	public void AddChild(Transform trans, bool sort)
	{
		if (trans != null)
		{
			trans.parent = transform;
			ResetPosition(GetChildList());
		}
	}

	public bool RemoveChild(Transform t)
	{
		List<Transform> list = GetChildList();
		if (list.Remove(t))
		{
			ResetPosition(list);
			return true;
		}
		return false;
	}

	protected virtual void Init()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start()
	{
		if (!mInitDone) Init();
		bool smooth = animateSmoothly;
		animateSmoothly = false;
		Reposition();
		animateSmoothly = smooth;
		enabled = false;
	}

	protected virtual void Update()
	{
		Reposition();
		enabled = false;
	}

	void OnValidate() { if (!Application.isPlaying && NGUITools.GetActive(this)) Reposition(); }

	static public int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }
	static public int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	static public int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	protected virtual void Sort(List<Transform> list) { }

	[ContextMenu("Execute")]
	public virtual void Reposition()
	{
		if (!mInitDone) Init();
		mReposition = false;
		List<Transform> list = GetChildList();
		ResetPosition(list);
		if (keepWithinPanel) ConstrainWithinPanel();
		if (onReposition != null) onReposition();
	}

	public void ConstrainWithinPanel()
	{
		if (mPanel != null)
		{
			mPanel.ConstrainTargetToBounds(transform, true);
			UIScrollView sv = NGUITools.GetExisting<UIScrollView>(mPanel.gameObject);
			if (sv != null) sv.UpdateScrollbars(true);
		}
	}

	protected virtual void ResetPosition(List<Transform> list)
	{
		mReposition = false;
		int x = 0;
		int y = 0;
		int maxX = 0;
		int maxY = 0;

		for (int i = 0, imax = list.Count; i < imax; ++i)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;
			float depth = pos.z;

			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
				if (cellHeight > 0) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
			}
			else pos = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);

			if (animateSmoothly && Application.isPlaying && (pos - t.localPosition).sqrMagnitude > 0.0001f)
			{
				SpringPosition sp = SpringPosition.Begin(t.gameObject, pos, 15f);
				sp.updateScrollView = true;
				sp.ignoreTimeScale = true;
			}
			else t.localPosition = pos;

			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}

		if (pivot != UIWidget.Pivot.TopLeft)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			float fx, fy;
			if (arrangement == Arrangement.Horizontal)
			{
				fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
				fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
			}
			else
			{
				fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
				fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
			}

			for (int i = 0; i < list.Count; ++i)
			{
				Transform t = list[i];
				SpringPosition sp = NGUITools.GetExisting<SpringPosition>(t.gameObject);
				if (sp != null && sp.enabled)
				{
					sp.target.x -= fx;
					sp.target.y -= fy;
				}
				else
				{
					Vector3 pos = t.localPosition;
					pos.x -= fx;
					pos.y -= fy;
					t.localPosition = pos;
				}
			}
		}
	}
}
