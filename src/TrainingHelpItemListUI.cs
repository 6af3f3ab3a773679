/*
 * Lets the player pick how many time-shortening items to spend on one training slot, and reports
 * the chosen items to the owner. Init creates one pooled row for each item from
 * GetItemTBLDataList, which sorts them by effect value. It also builds a TrainingHelper over the
 * same list and binds each row to the helper's HelpItem at the same index. Apply(slot) resets the
 * helper for that slot. Refresh then totals the saved time, redraws every row and switches between
 * the no-time and saved-time displays. Init must run before Apply, because it creates the helper.
 */
using System;
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class TrainingHelpItemListUI : UIBase
{
	public delegate void OnClick();

	public delegate void dgOnClickUseItem(byte slotIndex, List<ItemData> lstItem);

	public TrainingHelpItemListUI.OnClick onClickCancel;

	public TrainingHelpItemListUI.dgOnClickUseItem onClickItemUse;

	[SerializeField]
	private UIGrid uiGrid;

	[SerializeField]
	private UIScrollView uiScroll;

	[SerializeField]
	private List<TrainingHelpItemUI> helpItemUIs;

	[SerializeField]
	private Unit.StringUIs stringUIs;

	[SerializeField]
	private GameObject goNoneTimeRoot;

	[SerializeField]
	private GameObject goUsedTimeRoot;

	[SerializeField]
	private UILabel label_shortenTime;

	[SerializeField]
	private UIButton uiOkButton;

	public TrainingHelper helper
	{
		get;
		private set;
	}

	public TrainingSlotData slot
	{
		get;
		private set;
	}

	/// <summary>
	/// Gives -1 when no slot has been applied.
	/// </summary>
	public int slotIndex
	{
		get
		{
			int result;
			if (this.slot != null)
			{
				result = this.slot.slotIndex;
			}
			else
			{
				result = -1;
			}
			return result;
		}
	}

	public GameObjectPool goPool
	{
		get;
		private set;
	}

	/// <summary>
	/// Every read builds and sorts a new list from the tables, so Init_HelpItemUI and the
	/// TrainingHelper constructor each get their own copy.
	/// </summary>
	private List<ItemTBLData> itemTBLlist
	{
		get
		{
			return this.GetItemTBLDataList();
		}
	}

	public override void Init()
	{
		base.Init();
		// Rows are created first so the loop below can bind them to helper items.
		this.Init_HelpItemUI();
		this.helper = new TrainingHelper(this.itemTBLlist);
		int helperIndex = 0;
		foreach (TrainingHelpItemUI current in this.helpItemUIs)
		{
			if (null != current)
			{
				current.Init();
				// The index advances only for rows that exist, so row n gets helper item n. Past
				// the helper's count, At returns null.
				current.Apply(this.helper.At(helperIndex++));
				current.onClickRefresh = new TrainingHelpItemUI.dgOnClick(this.OnClick_Refresh);
			}
		}
		Unit.StringUIs.SetLabel(this.stringUIs, 0, 900081, null);
		Unit.StringUIs.SetLabel(this.stringUIs, 1, 900082, null);
		Unit.StringUIs.SetLabel(this.stringUIs, 2, 925620, null);
		Unit.StringUIs.SetLabel(this.stringUIs, 3, 925658, null);
	}

	public override void Clear()
	{
		foreach (TrainingHelpItemUI current in this.helpItemUIs)
		{
			if (null != current)
			{
				current.Clear();
			}
		}
		this.helper = null;
		base.Clear();
	}

	/// <summary>
	/// While the applied slot reports complete, this raises the cancel callback on every frame, so
	/// the owner closes the list.
	/// </summary>
	public void Update()
	{
		if (this.slot == null)
		{
			return;
		}
		if (this.slot.isComplete)
		{
			this.OnClick_CancelBtn();
		}
	}

	/// <summary>
	/// Returns null when the shortening table lists no IDs. IDs with no ItemTBL entry are skipped,
	/// so the result can be shorter than the ID list.
	/// </summary>
	private List<ItemTBLData> GetItemTBLDataList()
	{
		List<int> dataList = TrainingTimeShortenTBL.GetDataList();
		if (0 < dataList.Count)
		{
			List<ItemTBLData> list = new List<ItemTBLData>(dataList.Count);
			foreach (int current in dataList)
			{
				ItemTBLData data = ItemTBL.GetData(current);
				if (data != null)
				{
					list.Add(data);
				}
			}
			// Sorts in descending order. For example, effect values 10, 60 and 30 become 60, 30,
			// 10.
			list.Sort(new Comparison<ItemTBLData>(this.CompareEffectValue));
			return list;
		}
		return null;
	}

	private int CompareEffectValue(ItemTBLData a, ItemTBLData b)
	{
		if (a.itemEffectValue < b.itemEffectValue)
		{
			return 1;
		}
		if (a.itemEffectValue > b.itemEffectValue)
		{
			return -1;
		}
		return 0;
	}

	private void Init_HelpItemUI()
	{
		int count = this.itemTBLlist.Count;
		// The pool's initial and maximum sizes both equal the item count, so there is one pooled
		// object per row.
		this.goPool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc("TeamManage/TrainingHelpItemUI")), count, count);
		this.helpItemUIs = new List<TrainingHelpItemUI>();
		for (int i = 0; i < count; i++)
		{
			GameObject itemObject = this.goPool.AddChild(this.uiGrid.gameObject);
			if (null != itemObject)
			{
				this.helpItemUIs.Add(itemObject.GetComponent<TrainingHelpItemUI>());
			}
		}
		// The scroll position is reset and the grid relaid only after all rows have been added.
		this.uiScroll.ResetPosition();
		this.uiGrid.Reposition();
	}

	private int GetItemTBLDataCount()
	{
		List<ItemTBLData> byCategory = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.TraiingHelpItem);
		// Gives 0 when the category has no list.
		return (byCategory != null) ? byCategory.Count : 0;
	}

	/// <summary>
	/// Clears every chosen count for the new slot before the first Refresh.
	/// </summary>
	public void Apply(TrainingSlotData slot)
	{
		this.slot = slot;
		this.helper.Reset(slot);
		this.Refresh();
	}

	public void Refresh()
	{
		// Recomputes the total before the rows redraw, so each row's plus button shows the new
		// block state.
		this.helper.Action();
		foreach (TrainingHelpItemUI current in this.helpItemUIs)
		{
			if (current != null)
			{
				current.Refresh();
			}
		}
		if (this.helper.isUsable)
		{
			// shortenTime is in minutes. For 90 it takes the 60-or-more branch and formats days 0,
			// hours 1, minutes 30. For 45 it formats minutes 45, seconds 0.
			TimeSpan timeSpan = new TimeSpan(0, this.helper.shortenTime, 0);
			UIUtil.SetLabel(this.label_shortenTime, (60 <= this.helper.shortenTime) ? Utility.GetStringFormat(925611, new object[]
			{
				timeSpan.Days,
				timeSpan.Hours,
				timeSpan.Minutes
			}) : Utility.GetStringFormat(925635, new object[]
			{
				timeSpan.Minutes,
				timeSpan.Seconds
			}), null);
			UIUtil.SetActive(this.goNoneTimeRoot, false);
			UIUtil.SetActive(this.goUsedTimeRoot, true);
			UIUtil.SetEnable(this.uiOkButton, true);
		}
		else
		{
			UIUtil.SetActive(this.goNoneTimeRoot, true);
			UIUtil.SetActive(this.goUsedTimeRoot, false);
			UIUtil.SetEnable(this.uiOkButton, false);
		}
	}

	/// <summary>
	/// Bound to every row's onClickRefresh, so any change to a count redraws the whole list.
	/// </summary>
	private void OnClick_Refresh()
	{
		this.Refresh();
	}

	private void OnClick_CancelBtn()
	{
		if (this.onClickCancel != null)
		{
			this.onClickCancel();
		}
	}

	public void OnClick_OKBtn()
	{
		List<ItemData> list = this.helper.UsedItems();
		// Does nothing when no item has a count above zero.
		if (list.Count <= 0)
		{
			return;
		}
		this.OnMessageUI(list);
		if (this.onClickItemUse != null)
		{
			this.onClickItemUse((byte)this.slotIndex, list);
		}
	}

	/// <summary>
	/// Adds one unit to each row whose item matches itemID, as if its plus button had been tapped.
	/// </summary>
	public void OnTutorial_UsedItem(int itemID)
	{
		foreach (TrainingHelpItemUI current in this.helpItemUIs)
		{
			if (current.helpItemID == itemID)
			{
				current.OnClick_Up();
			}
		}
	}

	private void OnMessageUI(List<ItemData> lst)
	{
		if (lst == null)
		{
			return;
		}
		// Sorts by ascending item ID so the message names the items in a fixed order.
		lst.Sort(new Comparison<ItemData>(this.CompareByItemData));
		int shortenTime = this.helper.shortenTime;
		// Integer division turns minutes into whole hours. For example, 150 gives 2.
		int usedTime = (shortenTime != 0) ? (shortenTime / 60) : 0;
		this.SetMessageUI(lst, usedTime);
	}

	private void SetMessageUI(List<ItemData> tempLst, int usedTime)
	{
		// A message appears only for one, two or three distinct items. Any other count shows
		// nothing.
		switch (tempLst.Count)
		{
		case 1:
			MessageUI.Active(string.Format(Utility.GetString(925655), new object[]
			{
				Utility.GetItemName(tempLst[0].nItemID, 0L, true),
				tempLst[0].nStackCount,
				usedTime
			}), -1f, true, false, null, true);
			break;
		case 2:
			MessageUI.Active(string.Format(Utility.GetString(925656), new object[]
			{
				Utility.GetItemName(tempLst[0].nItemID, 0L, true),
				tempLst[0].nStackCount,
				Utility.GetItemName(tempLst[1].nItemID, 0L, true),
				tempLst[1].nStackCount,
				usedTime
			}), -1f, true, false, null, true);
			break;
		case 3:
			MessageUI.Active(string.Format(Utility.GetString(925657), new object[]
			{
				Utility.GetItemName(tempLst[0].nItemID, 0L, true),
				tempLst[0].nStackCount,
				Utility.GetItemName(tempLst[1].nItemID, 0L, true),
				tempLst[1].nStackCount,
				Utility.GetItemName(tempLst[2].nItemID, 0L, true),
				tempLst[2].nStackCount,
				usedTime
			}), -1f, true, false, null, true);
			break;
		}
	}

	private int CompareByItemData(ItemData left, ItemData right)
	{
		if (left.nItemID < right.nItemID)
		{
			return -1;
		}
		if (left.nItemID > right.nItemID)
		{
			return 1;
		}
		return 0;
	}
}
