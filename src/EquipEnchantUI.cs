/*
 * Shows the list returned by EquipManager.GetNoneEquips as scrolling rows of up to six items, lets
 * the user narrow it by filter type, sort type and a transcend-only toggle, and opens an upgrade
 * box for a clicked item. Apply loads itemListDatas, then RefreshFilter rebuilds customDatas from
 * it and RefreshSort sorts customDatas, cuts it into lstGroupDatas rows and binds them to four
 * pooled row widgets. As the view scrolls, UIWrapContent calls SetWrapContent to rebind recycled
 * rows. Init must run first, because it creates setInfo, the pool, the rows and lstGroupDatas that
 * every refresh uses.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;
using TeamManage;
using Utility = Manage.Utility;

public class EquipEnchantUI : UIBase
{
	public System.Action<EquipBase> onSelectEquip;
	/// <summary>
	/// Not called here; passed on to the upgrade boxes opened by OnClickOpenUpgradeBox, together
	/// with onEquipTransend.
	/// </summary>
	public System.Action<int, List<int>, List<ItemData>, List<ItemData>> onEquipExpup;
	public System.Action<int, List<Net.GProtocol.TranscendItemInfo>> onEquipTransend;

	public dgOnUIEvent onClickFilterBox;
	public dgOnUIEvent onClickSortBox;

	public System.Action<TeamManage.Equip.EquipFilterType> onFilterType;
	public System.Action<TeamManage.Equip.EquipSortType> onSortType;

	[SerializeField] private UILabel label_EquipListTitle;
	[SerializeField] private UILabel label_NoneEquipCount;

	[SerializeField] private UIToggleEx toggle_EnableUpgrade;
	[SerializeField] private UILabel label_EnableUpgrade;

	[SerializeField] private UIPanel uiPanel;
	[SerializeField] private UIScrollView uiScrollView;
	[SerializeField] private UIGrid uiGrid;
	[SerializeField] private UIWrapContent uiWrapContent;

	[SerializeField] private UILabel label_EmptyDesc;

	[SerializeField] private UILabel label_CurFilterName;
	[SerializeField] private UILabel label_CurSortName;

	public EquipManageEquipmentFilterBoxUI uiEquipFilterBox;
	public EquipManageEquipmentSortBoxUI uiEquipSortBox;

	private GameObjectPool goPoolWrap;
	/// <summary>
	/// Each row widget holds up to this many items, and ApplyList cuts customDatas into groups of
	/// this size.
	/// </summary>
	private int wrapItemMaxCount = 6;
	/// <summary>
	/// Number of row widgets made in Init; more groups than this are shown by rebinding recycled
	/// rows in SetWrapContent.
	/// </summary>
	private int wrapLineMaxCount = 4;
	/// <summary>
	/// When true, GetFilterDatas and SetEmptyDesc keep only items with isTranscend set. Apply and a
	/// filter-type change turn it off; a sort change keeps it.
	/// </summary>
	private bool isActiveTranscendFilter = false;

	public List<EquipUpgradeItemInfoWrapItemsUI> wrapItems { get; private set; }
	public List<EquipBase> itemListDatas { get; private set; }
	/// <summary>
	/// Counts every loaded item before any filter, and is 0 before Apply has loaded the list.
	/// </summary>
	public int noneEquipCount { get { return null != itemListDatas ? itemListDatas.Count : 0; } }
	/// <summary>
	/// itemListDatas after the filter and the transcend toggle, sorted in place by GetSortList.
	/// </summary>
	public List<EquipBase> customDatas { get; private set; }
	/// <summary>
	/// customDatas cut into rows; group i is shown at wrap realIndex -i.
	/// </summary>
	public List<List<EquipBase>> lstGroupDatas { get; private set; }
	public EquipUpgrade.SetInfo setInfo { get; private set; }
	public EquipUpgrade.SetInfo setInfoClone { get; private set; }

	public EquipManager equipMgr		{get{return Singleton<EquipManager>.Inst;}}

	public override void Init()
	{
		base.Init();

		SetStaticUI();

		// Only created when absent, so an existing setInfo keeps its filter and sort choice.
		if (null == setInfo)
		{
			setInfo = new EquipUpgrade.SetInfo(false);
		}

		if(null == goPoolWrap)
		{
			goPoolWrap = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc("Equipment/EquipUpgradeItemInfoWrapItemsUI")), wrapItemMaxCount, wrapItemMaxCount);
		}

		if(null == wrapItems)
		{
			wrapItems = new List<EquipUpgradeItemInfoWrapItemsUI>();
		}

		if(null == lstGroupDatas)
		{
			lstGroupDatas = new List<List<EquipBase>>();
		}

		// Rows start hidden, and ApplyList shows only as many as there are groups; clicks on an
		// item go to OnClickOpenUpgradeBox.
		for (int index = 0; index < wrapLineMaxCount; ++index)
		{
			wrapItems.Add(goPoolWrap.AddChild(uiWrapContent.gameObject).GetComponent<EquipUpgradeItemInfoWrapItemsUI>());
			wrapItems[index].Init();
			wrapItems[index].gameObject.SetActive(false);
			wrapItems[index].onClickItem = OnClickOpenUpgradeBox;
		}

		if (null != uiEquipFilterBox)
		{
			uiEquipFilterBox.Init();
			uiEquipFilterBox.onClickEquipmentFilter = OnEquipFilter;
		}

		if (null != uiEquipSortBox)
		{
			uiEquipSortBox.Init();
			uiEquipSortBox.onClickEquipmentSort = OnEquipSort;
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void ClearPool()
	{
		if(null == wrapItems)
		{
			wrapItems = new List<EquipUpgradeItemInfoWrapItemsUI>();
		}
	}

	private void ResetUpgradeFilterToggle()
	{
		toggle_EnableUpgrade.value = false;
		isActiveTranscendFilter = false;
		UIUtil.SetLabel(label_EnableUpgrade, 929152);
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(label_EnableUpgrade, 929152);
		UIUtil.SetLabel(label_EquipListTitle, 929153);
	}

	public void Apply ()
	{
		// The toggle is reset and itemListDatas fetched before GetFilterDatas, which reads both;
		// RefreshFilter then filters again and does the sort and layout.
		ResetUpgradeFilterToggle();

		ClearPool();

		setInfoClone = setInfo;

		itemListDatas = equipMgr.GetNoneEquips();

		customDatas = GetFilterDatas(setInfo);

		SetEquipCount();

		RefreshFilter(setInfo);
	}

	private void ApplyList ()
	{
		if (null != customDatas)
		{
			int totalCount = 0;
			int totalLineCount = 0;
			if (null != customDatas && 0 < customDatas.Count)
			{
				// For 14 items, 14 / 6 = 2 full rows and 14 % 6 = 2 left over, so the groups hold
				// 6, 6 and 2 items.
				totalLineCount = customDatas.Count / wrapItemMaxCount;
				totalCount = customDatas.Count % wrapItemMaxCount;
			}

			int curCount = 0;

			lstGroupDatas.Clear();

			// Full rows are cut first: both calls advance the shared curCount, so the last short
			// row starts where the full rows ended.
			SetMaximumItem(totalLineCount, ref curCount, customDatas);
			SetMinimumItem(totalCount, ref curCount, customDatas);

			uiWrapContent.onInitializeItem = SetWrapContent;
			// Rows run downward with negative indices, so realIndex goes from 0 to -(groups - 1);
			// with 3 groups minIndex is -2.
			uiWrapContent.minIndex = -(lstGroupDatas.Count - 1);
			
			// Binds the first groups straight to the four row widgets and hides rows past the
			// group count.
			for (int index = 0; index < wrapLineMaxCount; ++index)
			{
				if(lstGroupDatas.Count <= index)
				{
					wrapItems[index].gameObject.SetActive(false);
					uiGrid.Reposition();
				}
				else
				{
					wrapItems[index].gameObject.SetActive(true);
					if (lstGroupDatas.Count > index)
					{
						wrapItems[index].Apply(lstGroupDatas[index]);
					}
					uiGrid.Reposition();
				}
			}
			uiWrapContent.SortBasedOnScrollMovement();
			uiScrollView.ResetPosition();
			// Scrolling is enabled only when there are three or more rows.
			uiScrollView.enabled = (3 <= lstGroupDatas.Count) ? true : false;

			// Zeroes the panel position and clip offset so the rebuilt list shows from its first
			// row.
			uiPanel.transform.localPosition = Vector3.zero;
			uiPanel.clipOffset = Vector2.zero;
			uiPanel.Refresh();
			uiGrid.Reposition();
		}
	}

	void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
	{
		// Negates realIndex to get the group index and skips indices outside lstGroupDatas.
		if (IsVilidWrapItem(realIndex))
		{
			go.GetComponent<EquipUpgradeItemInfoWrapItemsUI>().Apply(lstGroupDatas[-realIndex]);
		}
	}

	bool IsVilidWrapItem(int realIndex)
	{
		int idx = -realIndex;

		if (0 <= idx && lstGroupDatas.Count > idx)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds groupCount rows of exactly wrapItemMaxCount items each. lstData must hold groupCount *
	/// wrapItemMaxCount items from curCount onward.
	/// </summary>
	private void SetMaximumItem(int groupCount, ref int curCount, List<EquipBase> lstData)
	{
		if (0 < groupCount)
		{
			for (int index = 0; index < groupCount; ++index)
			{
				List<EquipBase> itemList = new List<EquipBase>();

				for (int count = 0; count < wrapItemMaxCount; ++count)
				{
					itemList.Add(lstData[curCount++]);
				}

				lstGroupDatas.Add(itemList);
			}
		}
	}

	/// <summary>
	/// Adds one final row with the remainCount leftover items, and adds nothing when the count
	/// divides evenly by six.
	/// </summary>
	private void SetMinimumItem(int remainCount, ref int curCount, List<EquipBase> lstData)
	{
		if (0 < remainCount)
		{
			List<EquipBase> itemList = new List<EquipBase>();

			for (int index = 0; index < remainCount; ++index)
			{
				itemList.Add(lstData[curCount++]);
			}

			lstGroupDatas.Add(itemList);
		}
	}

	/// <summary>
	/// Turns on the animation under the toggle when any item passing the current filter has
	/// isTranscend set, whether or not the toggle is on.
	/// </summary>
	private void SetEffectByEnableTranscend ()
	{
		bool isActiveEnableTranscend = false;

		if (null != itemListDatas && 0 < itemListDatas.Count)
		{
			foreach (EquipBase equip in itemListDatas)
			{
				if (Equip.Utility.IsFilter(setInfo, equip) && equip.isTranscend)
				{
					isActiveEnableTranscend = true;
				}
			}
		}

		Animation ani = GameObjectUtil.FindChildInComponent<Animation>(toggle_EnableUpgrade.transform);
		if (null != ani)
		{
			UIUtil.SetActive(ani.gameObject, isActiveEnableTranscend);
		}
	}

	/// <summary>
	/// Runs the same test as GetFilterDatas over itemListDatas and stops at the first match. The
	/// empty label shows only when nothing matches, and its text depends on the toggle.
	/// </summary>
	private void SetEmptyDesc ()
	{
		bool isEmpty = true;

		if (null != itemListDatas && 0 < itemListDatas.Count)
		{
			foreach (EquipBase equip in itemListDatas)
			{
				if (Equip.Utility.IsFilter(setInfo, equip))
				{
					if (isActiveTranscendFilter)
					{
						if (equip.isTranscend)
						{
							isEmpty = false;
							break;
						}
					}
					else
					{
						isEmpty = false;
						break;
					}
				}
			}
		}

		UIUtil.SetActive(label_EmptyDesc, isEmpty);
		UIUtil.SetLabel(label_EmptyDesc, isActiveTranscendFilter ? 929198 : 929199);
	}

	private void SetEquipCount()
	{
		// Shows the unfiltered item count against the inventory maximum from GameCommonTBL.
		UIUtil.SetLabel(label_NoneEquipCount, Utility.GetStringFormat(932157, noneEquipCount, GameCommonTBL.GetData(GameCommonData.EQUIP_INVEN_MAX)) , ContentsColorTBL.GetColor(7));
	}

	public void Refresh()
	{
		Apply();
	}

	/// <summary>
	/// Sorts and lays out the current customDatas without filtering again. The sort must run before
	/// ApplyList, which reads customDatas in order.
	/// </summary>
	public void RefreshSort(EquipUpgrade.SetInfo setInfo)
	{
		SetCurrFilterSort(setInfo);

		GetSortList(setInfo);

		ApplyList();

		SetEffectByEnableTranscend();

		SetEmptyDesc();
	}

	public void RefreshFilter(EquipUpgrade.SetInfo setInfo)
	{
		ClearPool();

        customDatas = GetFilterDatas(setInfo);

		RefreshSort(setInfo);
	}

	private void SetCurrFilterSort(EquipUpgrade.SetInfo setInfo)
	{
		UIUtil.SetLabel(label_CurFilterName, Equip.Utility.GetCurFilterName(setInfo));
		UIUtil.SetLabel(label_CurSortName, Equip.Utility.GetCurSortName(setInfo));
	}

	/// <summary>
	/// Sorts customDatas in place. It returns early when itemListDatas is null or empty, and a sort
	/// type other than the three cases keeps the filtered order.
	/// </summary>
	private void GetSortList(EquipUpgrade.SetInfo setInfo)
	{
		if( null == itemListDatas ||
		    itemListDatas.Count <= 0) return;

		switch (setInfo.equipSortType)
		{
			case TeamManage.Equip.EquipSortType.High:
				customDatas.Sort(EquipBase.CompareHigh);
				break;
			case TeamManage.Equip.EquipSortType.Low:
				customDatas.Sort(EquipBase.CompareLow);
				break;
			case TeamManage.Equip.EquipSortType.Latest:
				customDatas.Sort(EquipBase.CompareLatest);
				break;
		}
	}

    /// <summary>
    /// Builds a new list on each call. An item is kept when Equip.Utility.IsFilter accepts it and,
    /// with the toggle on, its isTranscend is also set.
    /// </summary>
    List<EquipBase> GetFilterDatas(EquipUpgrade.SetInfo setInfo)
	{
		List<EquipBase> list = new List<EquipBase>();

		if (null != itemListDatas && 0 < itemListDatas.Count)
		{
			foreach (EquipBase equip in itemListDatas)
			{
				if (Equip.Utility.IsFilter(setInfo, equip))
				{
					if (isActiveTranscendFilter)
					{
						if (!equip.isTranscend) continue;
					}
                    list.Add(equip);
				}
			}
		}

        return list;
	}

	public void OnClickFilterBoxOpen ()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		uiEquipFilterBox.Apply(setInfo.equipFilterType);
	}
	
	public void OnClickSortBoxOpen ()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		uiEquipSortBox.Apply(setInfo.equipSortType);
	}

	public void OnCloseBox ()
	{
		uiEquipFilterBox.CloseFilterUI();
		uiEquipSortBox.CloseSortUI();
	}

	public void OnEquipFilter (TeamManage.Equip.EquipFilterType type)
	{
		// Picking the current type again does nothing; a new type also switches the transcend
		// toggle off before filtering.
		if(setInfo.equipFilterType == type) return;

		ResetUpgradeFilterToggle();

		setInfo.SetEquipFilterType(type);

		ClearPool();

		customDatas = GetFilterDatas(setInfo);

		RefreshSort(setInfo);
	}
	
	public void OnEquipSort (TeamManage.Equip.EquipSortType type)
	{
		// Leaves the transcend toggle as it is, and filters and sorts again from itemListDatas.
		if(setInfo.equipSortType == type) return;

		setInfo.SetEquipSortType(type);

		ClearPool();

		customDatas = GetFilterDatas(setInfo);

		RefreshSort(setInfo);
	}
	
	public void OnClickTranscendFilter()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Flips transcend-only mode, swaps the toggle text and rebuilds the list from the full
		// item set.
		isActiveTranscendFilter = !isActiveTranscendFilter;
		UIUtil.SetLabel(label_EnableUpgrade, isActiveTranscendFilter ? 929175 : 929152);

		RefreshFilter(setInfo);
	}
	
	private void OnClickOpenUpgradeBox (EquipBase itemData)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Transcend items open the combined box with both callbacks; other items open the exp-up
		// box with onEquipExpup only. Both checks read isTranscend, so only one box opens.
		if (itemData.isTranscend)
		{
			EquipItemUpgradeBoxUI.Open(itemData, onEquipExpup, onEquipTransend);
		}

		if (!itemData.isTranscend)
		{
			var expupUI = PlayerEquipExpupBoxUI.Open(itemData);
			if (null != expupUI)
			{
				expupUI.onExpup = onEquipExpup;
			}
		}
	}
}
