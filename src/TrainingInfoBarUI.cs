/*
 * A header bar showing how many of each trainer item the player holds. Init_Trainer builds one
 * TrainerItem for each item in the Trainer category, sorted by ascending uID. Apply copies stack
 * counts from the player's item list. Refresh writes the counts to label_GradeValue by position,
 * so label i shows the item with the i-th lowest ID. The plus button only raises onAddTrainer.
 */
using System;
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class TrainingInfoBarUI : UIBase
{
	public class TrainerItem
	{
		public int itemID
		{
			get;
			private set;
		}

		public int itemCount
		{
			get;
			set;
		}

		public TrainerItem(int itemID)
		{
			this.itemID = itemID;
			this.itemCount = 0;
		}

		public void ApplyCount(List<ItemData> itemLst)
		{
			// The first entry with a matching ID sets the count. If nothing matches, the count
			// becomes 0. A null entry ends the scan and keeps the previous count.
			foreach (ItemData current in itemLst)
			{
				if (current == null)
				{
					return;
				}
				if (current.nItemID == this.itemID)
				{
					this.itemCount = current.nStackCount;
					return;
				}
			}
			this.itemCount = 0;
		}

		public void Reset()
		{
			this.itemCount = 0;
		}
	}

	public dgOnUIEvent onAddTrainer;

	[SerializeField]
	private Unit.StringUIs stringUIs;

	[SerializeField]
	private UILabel[] label_GradeValue;

	private List<TrainingInfoBarUI.TrainerItem> Trainers;

	public override void Init()
	{
		base.Init();
		Unit.StringUIs.SetLabel(this.stringUIs, 0, 925602, null);
		Unit.StringUIs.SetLabel(this.stringUIs, 1, 925605, null);
		Unit.StringUIs.SetLabel(this.stringUIs, 2, 925604, null);
		Unit.StringUIs.SetLabel(this.stringUIs, 3, 925603, null);
		this.Init_Trainer();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Init_Trainer()
	{
		this.Trainers = new List<TrainingInfoBarUI.TrainerItem>(5);
		List<ItemTBLData> byCategory = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.Trainer);
		if (byCategory == null)
		{
			return;
		}
		byCategory.Sort(new Comparison<ItemTBLData>(this.CompareItemUID));
		foreach (ItemTBLData current in byCategory)
		{
			this.Trainers.Add(new TrainingInfoBarUI.TrainerItem(current.uID));
		}
	}

	private int CompareItemUID(ItemTBLData a, ItemTBLData b)
	{
		if (a.uID < b.uID)
		{
			return -1;
		}
		if (a.uID > b.uID)
		{
			return 1;
		}
		return 0;
	}

	public void Apply(List<ItemData> itemLst)
	{
		foreach (TrainingInfoBarUI.TrainerItem current in this.Trainers)
		{
			// A null trainer ends the loop, so the labels are not refreshed.
			if (current == null)
			{
				return;
			}
			current.ApplyCount(itemLst);
		}
		this.Refresh();
	}

	public void Refresh()
	{
		if (this.Trainers == null)
		{
			this.Init_Trainer();
		}
		// Reads Trainers by label position, so there must be at least as many trainer items as
		// labels.
		for (int i = 0; i < this.label_GradeValue.Length; i++)
		{
			UIUtil.SetLabel(this.label_GradeValue[i], this.Trainers[i].itemCount.ToString(), null);
		}
	}

	public void OnClick_Plusbtn()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onAddTrainer != null)
		{
			this.onAddTrainer();
		}
	}
}
