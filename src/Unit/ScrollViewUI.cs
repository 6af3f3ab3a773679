using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A scroll view whose items come from a pool of one prefab, laid out by a grid; with a wrap
	/// content, only the pooled items are reused for a longer list (SetWrapContents).
	/// </summary>
	public class ScrollViewUI : UIBase
	{
		public UIScrollView scrollView;
		public UIGrid grid;
		public UIWrapContent wrapContents;
		public GameObject prefab;

		public bool isEnableReset = true;
		public BetterList<GameObject> list = new BetterList<GameObject>();

		GameObjectPool pool;

		public int Count { get { return list.size; } }

		public UIWrapContent.OnInitializeItem onWrapUpdate
		{
			get { return (null != wrapContents) ? wrapContents.onInitializeItem : null; }
			set { if (null != wrapContents) wrapContents.onInitializeItem = value; }
		}

		public void MakeGameObjectPool(int size, int growSize)
		{
			if (null == pool)
			{
				pool = GameObjectPool.MakeComponent(gameObject, prefab, size, growSize);
			}
		}

		public T AddItem<T>() where T : Component
		{
			MakeGameObjectPool(1, 1);
			GameObject go = pool.AddChild(null != grid ? grid.gameObject : gameObject);
			if (null == go)
				return null;
			list.Add(go);
			return go.GetComponent<T>();
		}

		public T FindItem<T>(int index) where T : Component
		{
			if (index < 0 || index >= list.size || null == list[index])
				return null;
			return list[index].GetComponent<T>();
		}

		public void RemoveItem(int index)
		{
			if (index < 0 || index >= list.size)
				return;
			GameObject go = list[index];
			list.RemoveAt(index);
			if (null != pool && null != go)
				pool.Remove(go);
		}

		public void RemoveItem<T>(T item) where T : Component
		{
			if (null != item)
				RemoveItem(list.IndexOf(item.gameObject));
		}

		public void RemoveAll()
		{
			for (int i = list.size - 1; i >= 0; --i)
				RemoveItem(i);
		}

		public void Reposition()
		{
			if (null != grid)
				grid.Reposition();
		}

		public bool repositionNow
		{
			set { if (null != grid) grid.repositionNow = value; }
		}

		public void UpdatePosition()
		{
			if (null != scrollView)
				scrollView.UpdatePosition();
		}

		public void ResetPosition()
		{
			if (isEnableReset && null != scrollView)
				scrollView.ResetPosition();
		}

		/// <summary>
		/// A wrapped list of count entries: indices 0 to count-1 handed to onWrapUpdate as the view
		/// scrolls. The caller adds the items that fill the view (AddItem).
		/// </summary>
		public void SetWrapContents(int count)
		{
			if (null == wrapContents)
				return;

			int shown = Mathf.Max(count, 0);
			wrapContents.minIndex = -(shown - 1);
			wrapContents.maxIndex = 0;
			wrapContents.SortBasedOnScrollMovement();
		}

		public void SortBasedOnScrollMovement()
		{
			if (null != wrapContents)
				wrapContents.SortBasedOnScrollMovement();
		}

		public void SetEnableByScrollView(bool enable)
		{
			if (null != scrollView)
				scrollView.enabled = enable;
		}

		public override void Clear()
		{
			RemoveAll();
			base.Clear();
		}
	}
}
