/*
 * Tracks how many of each time-shortening item are chosen for one training slot, and the total
 * time they save. Each HelpItem pairs an item ID with the player's held ItemData, which Reset
 * looks up, along with a used count and its own saved time. The helper adds up those times. Action
 * compares the total with the slot's remaining time and blocks further additions once the saving
 * reaches it. UsedItems turns the counts into ItemData entries for the use request.
 */
using System;
using System.Collections.Generic;

public class TrainingHelper
{
	public class HelpItem
	{
		public int itemID
		{
			get;
			private set;
		}

		public ItemData itemData
		{
			get;
			private set;
		}

		public bool isValid
		{
			get
			{
				return (this.itemData != null) ? true : false;
			}
		}

		public int uniqueID
		{
			get
			{
				return (this.itemData != null) ? this.itemData.nUniqueID : 0;
			}
		}

		public int holdCount
		{
			get
			{
				return (this.itemData != null) ? this.itemData.nStackCount : 0;
			}
		}

		public int usedCount
		{
			get;
			private set;
		}

		public int remainCount
		{
			get
			{
				return this.holdCount - this.usedCount;
			}
		}

		public int shortenTime
		{
			get;
			private set;
		}

		private TrainingSlotData slotData
		{
			get;
			set;
		}

		/// <summary>
		/// Set only through OnPlusBreak, which TrainingHelper.Action calls. OnPlus does not update
		/// it, so a new block applies only after the next Action.
		/// </summary>
		public bool isPlusBreak
		{
			get;
			private set;
		}

		public bool isPlusEnable
		{
			get
			{
				// Plus is allowed only while stock remains and Action has not blocked additions.
				return (0 < this.remainCount && !this.isPlusBreak) ? true : false;
			}
		}

		public bool isMinusEnable
		{
			get
			{
				// Minus is allowed whenever at least one is chosen, even while plus is blocked, so
				// the player can back off an over-long saving.
				return (0 >= this.usedCount) ? false : true;
			}
		}

		public HelpItem(int itemID)
		{
			this.itemID = itemID;
			this.itemData = null;
			this.usedCount = 0;
			this.shortenTime = 0;
			this.isPlusBreak = false;
		}

		public void Reset(TrainingSlotData dt)
		{
			// Looks up the player's item again on each reset. Without it, holdCount is 0 and
			// nothing can be added.
			this.itemData = TrainingHelper.GetTrainingItem(this.itemID);
			this.usedCount = 0;
			this.shortenTime = 0;
			this.isPlusBreak = false;
			this.slotData = dt;
		}

		public bool OnPlus()
		{
			if (0 < this.remainCount && this.isPlusEnable)
			{
				// The flag is read before the increment, and the if above already required it, so
				// a successful add returns true.
				bool isPlusEnable = this.isPlusEnable;
				this.usedCount++;
				this.CalculateTime();
				return isPlusEnable;
			}
			return false;
		}

		public bool OnMinus()
		{
			if (0 < this.usedCount)
			{
				this.usedCount--;
				this.CalculateTime();
				return true;
			}
			return false;
		}

		public void OnPlusBreak(bool value)
		{
			this.isPlusBreak = value;
		}

		private bool CalculateTime()
		{
			this.shortenTime = 0;
			if (this.itemData == null)
			{
				return false;
			}
			// For example, an effect value of 30 with 3 used gives 90. The list UI reads this
			// total as minutes.
			this.shortenTime = this.itemData.nItemEffValue * this.usedCount;
			return true;
		}
	}

	public delegate ItemData dgGetTrainingItem(int itemID);

	/// <summary>
	/// When set, this replaces the ItemManager lookup in GetTrainingItem.
	/// </summary>
	public static TrainingHelper.dgGetTrainingItem getTrainingItem = null;

	private List<TrainingHelper.HelpItem> items
	{
		get;
		set;
	}

	private TrainingSlotData slotData
	{
		get;
		set;
	}

	public int shortenTime
	{
		get;
		private set;
	}

	public bool isUsable
	{
		get
		{
			return (0 < this.shortenTime) ? true : false;
		}
	}

	public TrainingHelper(List<ItemTBLData> itemTBLlist)
	{
		if (itemTBLlist == null)
		{
			return;
		}
		// Keeps the order of the given list, so At(i) matches row i of the list UI.
		this.items = new List<TrainingHelper.HelpItem>(itemTBLlist.Count);
		foreach (ItemTBLData current in itemTBLlist)
		{
			this.items.Add(new TrainingHelper.HelpItem(current.uID));
		}
	}

	public void Reset(TrainingSlotData data)
	{
		this.slotData = data;
		this.shortenTime = 0;
		foreach (TrainingHelper.HelpItem current in this.items)
		{
			current.Reset(data);
		}
	}

	public void Action()
	{
		if (this.slotData == null)
		{
			return;
		}
		this.CalculateTime();
		TimeSpan remainTime = this.slotData.expireTimer.remainTime;
		TimeSpan t = new TimeSpan(0, this.shortenTime, 0);
		// Blocks every item once the saving reaches the time left. For example, with 80 minutes
		// left and 90 chosen, the plus buttons are disabled.
		bool value = (!(remainTime <= t)) ? false : true;
		foreach (TrainingHelper.HelpItem current in this.items)
		{
			current.OnPlusBreak(value);
		}
	}

	/// <summary>
	/// Gives null for any index outside the list instead of throwing.
	/// </summary>
	public TrainingHelper.HelpItem At(int index)
	{
		if (index < 0 || this.items.Count <= index)
		{
			return null;
		}
		return this.items[index];
	}

	public List<ItemData> UsedItems()
	{
		List<ItemData> list = new List<ItemData>(3);
		foreach (TrainingHelper.HelpItem current in this.items)
		{
			if (0 < current.usedCount)
			{
				// Each entry carries the held item's unique ID and the item ID, with the used
				// count as its stack count.
				list.Add(new ItemData(current.uniqueID, current.itemID, current.usedCount, 0, 0, 0, false, 0, 0, 0));
			}
		}
		return list;
	}

	private void CalculateTime()
	{
		this.shortenTime = 0;
		foreach (TrainingHelper.HelpItem current in this.items)
		{
			this.shortenTime += current.shortenTime;
		}
	}

	private static ItemData GetTrainingItem(int itemID)
	{
		if (TrainingHelper.getTrainingItem != null)
		{
			return TrainingHelper.getTrainingItem(itemID);
		}
		return Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
	}
}
