/*
 * Shows an inventory as a vertically scrolling list of rows, with up to five items in each row.
 * Init takes four row objects from a pool and places them under the wrap content. Apply splits the
 * data into groups and gives the first groups to those rows. After that, the wrap content's
 * callback reassigns groups to rows as they scroll, so the four rows are recycled. Item clicks and
 * selection checks pass between the owner and every row.
 */
using Unit;
using UnityEngine;
using System.Collections.Generic;

public class InventoryListUI : UIBase
{
	public System.Action<ItemData>	onClickItem;
	public System.Action			onScrollFinish;
	[SerializeField]
	private UIPanel					uiPanel;
	[SerializeField]
	private UIScrollView			uiScrollView;
	[SerializeField]
	private UIGrid					uiGrid;
	[SerializeField]
	private UIWrapContent			uiWrapContent;

	public List<InventoryWrapItemsUI>	wrapItems { get; private set; }
	public List<ItemData>				itemListDatas { get; private set; }
	/// <summary>
	/// Rebuilt by each Apply. A group's index here is the negated realIndex that the wrap content
	/// reports, so group 2 belongs to realIndex -2.
	/// </summary>
	public List<List<ItemData>>		lstGroupDatas { get; private set; }

	private GameObjectPool goPoolWrap;

	private float grid_y = 0f;

	/// <summary>
	/// wrapItemMaxCount is the number of items in each group. wrapLineMaxCount is how many row
	/// objects Init creates and then recycles.
	/// </summary>
	private int wrapItemMaxCount = 5;
	private int wrapLineMaxCount = 4;


	public override void Init ()
	{
		if (null == goPoolWrap)
		{
			goPoolWrap = GameObjectPool.MakeComponent (this.gameObject, UIManager.LoadOBJ (new UIResc("MailBox/InventoryWrapItemsUI")), wrapItemMaxCount, wrapItemMaxCount);
		}
		if (null == wrapItems)
		{
			wrapItems = new List<InventoryWrapItemsUI>();
		}
		if (null == lstGroupDatas)
		{
			lstGroupDatas = new List<List<ItemData>>();
		}
		// Each row starts hidden, and its item clicks are forwarded through OnClickItem to
		// onClickItem.
		for (int i = 0; i < wrapLineMaxCount; i++)
		{
			wrapItems.Add(goPoolWrap.AddChild(uiWrapContent.gameObject).GetComponent<InventoryWrapItemsUI>());
			wrapItems[i].Init();
			wrapItems[i].gameObject.SetActive(false);
			wrapItems[i].onClickItem = new System.Action<ItemData>(OnClickItem);

		}
	
		if (null != uiGrid)
		{
			// The grid's starting height is recorded so that Apply can restore it after scrolling.
			grid_y = uiGrid.transform.localPosition.y;
		}
	}

	public void Apply(List<ItemData> dataList)
	{
		if (null != dataList)
		{
			int groupCount = 0;
			int remainCount = 0;

			if (null != dataList && 0 < dataList.Count)
			{
				// Example: 12 items give 2 full groups and a remainder of 2, which makes three
				// groups of 5, 5 and 2.
				groupCount = dataList.Count / wrapItemMaxCount;
				remainCount = dataList.Count % wrapItemMaxCount;
			}
			int curCount= 0;
			lstGroupDatas.Clear();
			SetMaximumItem(groupCount, ref curCount, dataList);
			SetMinimumItem(remainCount, ref curCount, dataList);

			uiWrapContent.onInitializeItem = SetWrapContent;
			// Wrap indexes run downward from 0, so three groups allow realIndex values from -2 to
			// 0.
			uiWrapContent.minIndex			= -(lstGroupDatas.Count - 1);
			for (int i = 0; i < wrapItems.Count; i++)
			{
				if (i < lstGroupDatas.Count)
				{
					wrapItems[i].Apply(lstGroupDatas[i]);
				}
				else
				{
					wrapItems[i].Apply(null);
				}

				// Rows past the last group get null data and stay hidden, so a short list shows
				// fewer rows.
				UIUtil.SetActive(wrapItems[i], i < lstGroupDatas.Count);
				uiGrid.Reposition();
			}
			uiWrapContent.SortBasedOnScrollMovement();
			uiScrollView.ResetPosition();
			// Scrolling is enabled only when there are three or more groups, which is
			// wrapLineMaxCount minus one.
			uiScrollView.enabled = wrapLineMaxCount -1 <= lstGroupDatas.Count ? true : false;

			// The grid height, panel position and clip offset are reset, so each new list starts
			// from the resting position that Init recorded.
			uiGrid.transform.localPosition = new Vector3(uiGrid.transform.localPosition.x, grid_y, uiGrid.transform.localPosition.z);
			uiPanel.transform.localPosition = Vector3.zero;
			uiPanel.clipOffset = Vector2.zero;
			uiPanel.Refresh();
			uiGrid.Reposition();
		}
	}

	public void CheckSelect(ItemData selItem)
	{
		if (null != wrapItems && 0 < wrapItems.Count)
		{
			foreach (InventoryWrapItemsUI item in wrapItems)
			{
				item.CheckSelect(selItem);
			}
		}
	}

	/// <summary>
	/// Called whenever the wrap content moves a row to a new realIndex. An out-of-range index
	/// leaves the row's content unchanged, and onScrollFinish fires in either case.
	/// </summary>
	void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
	{
		if (IsVilidWrapItem(realIndex) == true) 
		{
			go.GetComponent<InventoryWrapItemsUI>().Apply(lstGroupDatas[-realIndex]);
		}
		
		if (null != onScrollFinish)
		{
			onScrollFinish();				
		}
	}

	private bool IsVilidWrapItem(int realIndex)
	{
		int asbItemIndex = -realIndex;
		if (0 <= asbItemIndex && asbItemIndex < lstGroupDatas.Count)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Takes groupCount times five items from the front of lstData and advances curCount, so that
	/// SetMinimumItem carries on from where this method stopped.
	/// </summary>
	private void SetMaximumItem(int groupCount, ref int curCount, List<ItemData> lstData)
	{
		if (0 < groupCount)
		{
			for (int i = 0; i < groupCount; i++)
			{
				List<ItemData> group = new List<ItemData>();
				for (int j = 0; j < wrapItemMaxCount; j++)
				{
					group.Add(lstData[curCount++]);
				}
				lstGroupDatas.Add(group);
			}
		}
	}

	private void SetMinimumItem(int remainCount, ref int curCount, List<ItemData> lstData)
	{
		if (0 < remainCount)
		{
			List<ItemData> group = new List<ItemData>();
			for (int i = 0; i < remainCount; i++)
			{
				group.Add(lstData[curCount++]);
			}
			lstGroupDatas.Add(group);
		}
	}

	void OnClickItem(ItemData data)
	{
		if (null != onClickItem)
		{
			onClickItem(data);
		}
	}
}
