/*
 * Lists every lucky-ball reward from the table in slot order and shows a bonus reward panel with a
 * live countdown. Init creates the pool if none was serialized, along with a private BonusReward
 * copy. Apply rebuilds the pooled rows and copies the manager's bonus reward, Adjust refreshes
 * that copy, and Update ticks its timer each frame. Init must come before Apply and Adjust,
 * because both dereference that copy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Roulette;
using Roulette.App;
using Unit;
using System;

public class RouletteRewardListUI : UIBase
{
	[SerializeField] BonusRewardUI bonusRewardUI;
	[SerializeField] UIScrollView sv;
	[SerializeField] UIGrid grid;
	[SerializeField] GameObjectPool goPool;
	[SerializeField] GameObject goPrefab;

	/// <summary>
	/// A local copy filled by Clone, so the panel and its timer read this object rather than the
	/// manager's.
	/// </summary>
	Roulette.BonusReward bonusReward;

	public override void Init()
	{
		base.Init();
		if(null == goPool)
		{
			goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 2);
		}
		bonusReward = new Roulette.BonusReward();
	}

	public override void Clear ()
	{
		base.Clear();
	}

	void ClearPool()
	{
		// The grid is flagged for repositioning only when Remove reports that something was
		// removed.
		if(goPool.Remove(grid.gameObject))
		{
			grid.repositionNow = true;
		}
	}

	void Update()
	{
		// Guards the frames before Init has created the copy.
		if(null == bonusReward) return;
		if(false == bonusReward.remainTimer.isExpire)
		{
			bonusRewardUI.SetRemainTime(bonusReward.remainTimer);
		}
	}

	public void Apply(RouletteManager rouletteMgr)
	{
		ClearPool();

		List<LuckyBallListData> lst = LuckyBallListTBL.GetList();
		if(null != lst)
		{
			// Sorts the returned list in place with CompareBySlotNo before the rows are added.
			lst.Sort(Roulette.App.Utility.CompareBySlotNo);
			SetList(lst);
		}

		bonusReward.Clone(rouletteMgr.bonusReward);
		bonusRewardUI.Apply(bonusReward);
	}

	public void Adjust(RouletteManager rouletteMgr)
	{
		// A different itemID means a new bonus reward, so everything is re-cloned and redrawn.
		// Otherwise only remainCount is copied, and the countdown keeps running from the existing
		// copy.
		if(bonusReward.itemID != rouletteMgr.bonusReward.itemID)
		{
			bonusReward.Clone(rouletteMgr.bonusReward);
			bonusRewardUI.Apply(bonusReward);
		}
		else	// Remain Only update
		{
			bonusReward.remainCount = rouletteMgr.bonusReward.remainCount;
			bonusRewardUI.SetRemainCount(bonusReward.remainCount);
		}
	}

	void SetList(List<LuckyBallListData> lst)
	{
		for(int i = 0; i < lst.Count; i++)
		{
			if(null != lst[i])
			{
				AddItem(lst[i]);
				if(null != grid)
				{
					// The grid is repositioned after each added row, and the scroll view is reset
					// once after the loop.
					grid.Reposition();
				}
			}
		}

		if(null != sv)
		{
			sv.ResetPosition();
		}
	}

	void AddItem(LuckyBallListData data)
	{
		GameObject go = goPool.AddChild(grid.gameObject);
		if(null != go)
		{
			RouletteRewardListItemUI ui = go.GetComponent<RouletteRewardListItemUI>();
			if(null != ui)
			{
				ui.Init();
				ui.Apply(data);
			}
		}
	}

	[Serializable]
	public class BonusRewardUI
	{
		[SerializeField] GameObject go_Root;
		[SerializeField] Unit.StringUIs stringUIs;
		[SerializeField] UILabel label_Title;
		[SerializeField] UILabel label_RemainTime;
		[SerializeField] UITexture texture_Item;
		[SerializeField] UILabel label_ItemName;
		[SerializeField] UILabel label_RemainCount;
		[SerializeField] GameObject go_SoldOut;

		public void Apply(Roulette.BonusReward bonusReward)
		{
			// A null or invalid reward hides the whole panel and skips the rest.
			bool isEvent = (null != bonusReward && true == bonusReward.isValid)? true: false;
			UIUtil.SetActive(go_Root, isEvent);
			if(false == isEvent)
			{
				return;
			}

			SetStaticUI(bonusReward.itemData.itemName);
			SetItem(bonusReward.itemData.itemIcon);
			SetRemainCount(bonusReward.remainCount);
		}

		void SetStaticUI(int itemName)
		{
			Unit.StringUIs.SetLabel(stringUIs, 0, 936171);
			Unit.StringUIs.SetLabel(stringUIs, 1, 936174);

			UIUtil.SetLabel(label_ItemName, Manage.Utility.GetString(itemName));
		}

		void SetItem(string iconName)
		{
			UIUtil.SetTexture(texture_Item, Manage.Utility.GetItemIcon(iconName));
		}

		public void SetRemainTime(ExpireTimer timer)
		{			
			UIUtil.SetLabel(label_RemainTime, GetTime(timer));
		}

		public void SetRemainCount(int remainCount)
		{
			// Zero or negative counts show the sold-out marker and hide the count label.
			bool isSoldOut = (remainCount <= 0);
			UIUtil.SetActive(go_SoldOut, isSoldOut);
			UIUtil.SetActive(label_RemainCount, false == isSoldOut);
			
			if(true == isSoldOut)
			{
				return;
			}

			UIUtil.SetLabel(label_RemainCount, Manage.Utility.GetStringFormat(936172, remainCount));
		}

		string GetTime(ExpireTimer timer)
		{
			// Same format as RoulettePlaySelectUI.GetTime: hour, minute and second pieces above
			// 3600, 60 and 0 seconds, else string 970685 with 0.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			if(3600f < timer.totalSeconds)	sb.Append(Manage.Utility.GetStringFormat(936145, timer.hours)).Append(" ");
			if(60f < timer.totalSeconds)	sb.Append(Manage.Utility.GetStringFormat(936146, timer.minutes)).Append(" ");
			if(0f < timer.totalSeconds)		sb.Append(Manage.Utility.GetStringFormat(936147, timer.seconds)).Append(" ");
			else 							sb.Append(Manage.Utility.GetStringFormat(970685, 0)).Append(" ");
			
			return (0 < sb.Length)? sb.ToString(): null;
		}
	}
}
