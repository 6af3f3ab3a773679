/*
 * Popup listing synergy year filters on a pooled grid. Apply opens the box, returns old items to
 * the pool, adds one item for filter 0 and one for each year in PlayerSynergyTBL.yearList, and
 * marks the one equal to curfilter. A click reports the item's year through onClickFilter and then
 * closes the box, which raises onCloseEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SynergyFilterBoxUI : UIBase
{
	public dgOnUIEventArg1 onClickFilter;
	public dgOnUIEvent onCloseEvent;
	[SerializeField]
	private UIScrollView uiScrollView;
	[SerializeField]
	private UIGrid uiGrid;
	[SerializeField]
	private UIBase prefabItem;
	[SerializeField]
	private UISprite sprite_BoxBG;
	private List<SynergyFilterItemUI> listFilterItems;
	public GameObjectPool goPool
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
		// Pool is built from prefabItem with sizes 10 and 10; Init must run before Apply or
		// ClearPool use goPool.
		this.goPool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc(this.prefabItem)), 10, 10);
		this.listFilterItems = new List<SynergyFilterItemUI>();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void ClearPool()
	{
		// The grid is marked for repositioning only when the pool reports that it removed
		// children.
		if (this.goPool.Remove(this.uiGrid.gameObject))
		{
			this.uiGrid.repositionNow = true;
		}
		this.listFilterItems.Clear();
	}

	public void Apply(int curfilter)
	{
		this.OpenUI();
		this.ClearPool();
		// Entry 0 is added first as the "all" filter, ahead of the years from the table.
		// itemCount is counted but never read.
		int itemCount = 0;
		GameObject goAllItem = this.goPool.AddChild(this.uiGrid.gameObject);
		if (null != goAllItem)
		{
			SynergyFilterItemUI allItemUI = goAllItem.GetComponent<SynergyFilterItemUI>();
			if (null != allItemUI)
			{
				allItemUI.Init();
				allItemUI.Apply(0, curfilter);
				allItemUI.onFilter = new dgOnUIEventArg1(this.OnFilter);
				itemCount++;
			}
		}
		List<int> yearList = Singleton<PlayerSynergyTBL>.Inst.yearList;
		if (yearList != null && 0 < yearList.Count)
		{
			foreach (int year in yearList)
			{
				GameObject goYearItem = this.goPool.AddChild(this.uiGrid.gameObject);
				if (null != goYearItem)
				{
					SynergyFilterItemUI yearItemUI = goYearItem.GetComponent<SynergyFilterItemUI>();
					if (null != yearItemUI)
					{
						yearItemUI.Init();
						yearItemUI.Apply(year, curfilter);
						yearItemUI.onFilter = new dgOnUIEventArg1(this.OnFilter);
						itemCount++;
					}
				}
				// Reposition runs inside the loop, once after each year item is added.
				this.uiGrid.Reposition();
			}
		}
		// Resets the scroll view after layout so the list starts from its top.
		this.uiScrollView.ResetPosition();
	}

	private void OpenUI()
	{
		base.SetActive(true);
	}

	public void CloseUI()
	{
		// onCloseEvent is raised even when the box is already inactive; only the deactivation
		// depends on isActive.
		if (this.onCloseEvent != null)
		{
			this.onCloseEvent();
		}
		if (base.isActive)
		{
			base.SetActive(false);
		}
	}

	public void OnFilter(int filterType)
	{
		if (this.onClickFilter != null)
		{
			// The filter callback runs before the box closes.
			this.onClickFilter(filterType);
		}
		this.CloseUI();
	}
}
