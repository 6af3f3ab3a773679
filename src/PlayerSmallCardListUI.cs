/*
 * Shows a player-card list in a recycling scroll view, filtered and sorted through delegates the
 * owner assigns. Apply stores the source list, wires the scroll view's wrap callback to
 * UpdateScrollview and calls Refresh. Refresh filters into lstFilters, sorts it, sizes the wrap
 * content to the whole filtered count and builds at most showItemCount physical cards. As the view
 * scrolls, UpdateScrollview rebinds those recycled cards to other entries of the same lstFilters.
 * An empty result shows the null group in place of the scroll view, and card clicks go out through
 * the public delegates.
 */
using System;
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class PlayerSmallCardListUI : UIBase
{
	[SerializeField]
	private Unit.StringUIs unit_Strings;
	[SerializeField]
	private Unit.ScrollViewUI unit_ScrollView;

	[SerializeField]
	GameObject go_NullGroup;
	[SerializeField]
	UILabelGx label_Title;
	[SerializeField]
	UILabelGx label_NullText;
	[SerializeField]
	UIButtonGx button_MoveShop;

	[SerializeField]
	private int showItemCount;

	public Action<int> onClickCard;
	public Action<PlayerBase> onClickBase;
	public Action<PlayerCardUI> onWrapUpdate;
	public Action onWrapUpdatex;
	public Filtering<PlayerBase> onFilter;
	public Comparison<PlayerBase> onSorting;
	List<PlayerBase> lstStaffs;
	private List<PlayerBase> lstFilters;
	/// <summary>
	/// Returns null when no scroll view is assigned, so callers must check before iterating.
	/// </summary>
	public BetterList<GameObject> lstCardUIs { get { return (null != unit_ScrollView) ? unit_ScrollView.list : null; } }

	public bool isRosterResistedActive { get; private set; }

	public Transform scrollRoot
	{
		get
		{
			return (null != unit_ScrollView) ? unit_ScrollView.transform : null;
		}
	}

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(button_MoveShop.gameObject, "Label_Name", 925257);
	}

	/// <summary>
	/// The roster flag is stored before Refresh because every card built there reads it for its
	/// roster icon.
	/// </summary>
	public void Apply(List<PlayerBase> lstStaffs, bool isRosterResistedActive = false)
	{
		this.lstStaffs = lstStaffs;
		if (null != unit_ScrollView)
		{
			unit_ScrollView.Init();
			// Wrapped items are repainted by UpdateScrollview, which reads the lstFilters built by
			// Refresh.
			unit_ScrollView.onWrapUpdate = UpdateScrollview;

			unit_ScrollView.isEnableReset = false;
		}

		this.isRosterResistedActive = isRosterResistedActive;

		// A null list turns on the empty group here, because Refresh returns before reaching its
		// own empty check; for a non-null list Refresh decides again after filtering.
		SetActiveEmptyGroup(lstStaffs == null || lstStaffs.Count < 0 ? true : false);
		Refresh();
	}

	public void OnClickCard(int uID)
	{
		if (onClickCard != null) 
			onClickCard(uID);
	}

	public void OnClickBase(PlayerBase stBase)
	{
		if (null != onClickBase)
			onClickBase(stBase);
	}

	public void OnClickMoveShop()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ShopPopUp.Open();
	}

	public void Refresh()
	{
		if (unit_ScrollView == null)
		{
			return;
		}
		// Existing items are removed first, so calling Refresh again rebuilds the list instead of
		// adding to it.
		unit_ScrollView.RemoveAll();

		if (null == lstStaffs)
			return;

		// NOTICE : SORT !!!
		lstFilters = Utility.Filter(lstStaffs, Filtering);
		if (null == lstFilters || lstFilters.Count <= 0)
		{
			SetActiveEmptyGroup(true);
			return;
		}

		SetActiveEmptyGroup(false);
		// Without onSorting every pair compares as equal, and List.Sort is not stable, so the
		// order is not guaranteed.
		lstFilters.Sort(Sorting);

		unit_ScrollView.wrapContents.hideInactive = false;
		// Content is sized to the full filtered count while only count items are created; for
		// example showItemCount 12 and 40 entries gives 12 cards that UpdateScrollview rebinds to
		// entries up to 39.
		unit_ScrollView.SetWrapContents(lstFilters.Count);

		int count = Mathf.Min(showItemCount, lstFilters.Count);
		for (int i = 0; i < count; ++i)
		{
			if (lstFilters.Count <= i)
				return;

			SmallCardItem card = unit_ScrollView.AddItem<SmallCardItem>();
			if (card == null)
				continue;

			card.Init();
			card.Apply(lstFilters[i]);
			// Zero-padded names, such as index 7 becoming "0007", sort alphabetically in list
			// order up to 9999 items.
			card.transform.name = string.Format("{0:D4}", i);
			card.onClickUID = OnClickCard;
			card.onClickBase = OnClickBase;
			card.SetActiveRosterIcon(isRosterResistedActive && card.isRosterResisted ? true : false);
		}
		// Layout and scroll position are reset only after all items exist.
		unit_ScrollView.Reposition();
		unit_ScrollView.ResetPosition();
		unit_ScrollView.SortBasedOnScrollMovement();
	}

	public void ClearScrollView()
	{
		if (unit_ScrollView == null)
		{
			return;
		}
		unit_ScrollView.RemoveAll();
		unit_ScrollView.Clear();
	}

	/// <summary>
	/// wrapIndex picks the recycled item and realIndex the data entry; indices past the filtered
	/// list are ignored.
	/// </summary>
	void UpdateScrollview(GameObject go, int wrapIndex, int realIndex)
	{
		if (null == lstFilters || lstFilters.Count < 0)
			return;

		if (realIndex < lstFilters.Count)
		{
			SmallCardItem card = unit_ScrollView.FindItem<SmallCardItem>(wrapIndex);
			if (card != null)
			{
				card.Init();
				card.Apply(lstFilters[realIndex]);
				card.transform.name = string.Format("{0:D4}", realIndex);
				card.onClickUID = OnClickCard;
				card.onClickBase = OnClickBase;

				card.SetActiveRosterIcon(isRosterResistedActive && card.isRosterResisted ? true : false);
			}
			// onWrapUpdate still runs when no card was found, so it can receive null.
			if (null != onWrapUpdate)
				onWrapUpdate(card);
		}
	}

	/// <summary>
	/// The empty group and the scroll view are always toggled to opposite states.
	/// </summary>
	private void SetActiveEmptyGroup(bool bActive)
	{
		// show empty
		if (null != go_NullGroup)
			UIUtil.SetActive(go_NullGroup, bActive);

		// contrl objects
		if (null != unit_ScrollView)
			UIUtil.SetActive(unit_ScrollView, !bActive);
	}

	#region Colleciton Result Filter

	bool Filtering(PlayerBase PlayerBase)
	{
		if (null != onFilter)
			return onFilter(PlayerBase);
		else
			return true;
	}

	int Sorting(PlayerBase lsb, PlayerBase rsb)
	{
		if (null != onSorting)
			return onSorting(lsb, rsb);
		else return 0;
	}

	#endregion

	#region Set Data

	public void SetTitle(int titleNO)
	{
		SetTitle(Utility.GetString(titleNO));
	}
	public void SetTitle(string title)
	{
		UIUtil.SetLabel(label_Title, title);
	}

	public void SetNullText(int nullTextNO)
	{
		SetNullText(Utility.GetString(nullTextNO));
	}
	public void SetNullText(string nullText)
	{
		UIUtil.SetLabel(label_NullText, nullText);
	}

	public void SetActive_MoveShopButton(bool bActive)
	{
		if (null != button_MoveShop)
			UIUtil.SetActive(button_MoveShop, bActive);
	}

	#endregion

	#region Card Select

	/// <summary>
	/// Unlike Refresh, the selection methods assume unit_ScrollView is assigned.
	/// </summary>
	public void ResetCardSelect()
	{
		for (int i = 0; i < unit_ScrollView.Count; i++)
		{
			SmallCardItem item = unit_ScrollView.FindItem<SmallCardItem>(i);
			if (null != item)
				item.SetSelected(false, Card.SelectType.Dest);
		}
	}

	public void SetCardSelect(int uID, bool bSelect, Card.SelectType type = Card.SelectType.Dest)
	{
		for (int i = 0; i < unit_ScrollView.Count; i++)
		{
			SmallCardItem item = unit_ScrollView.FindItem<SmallCardItem>(i);
			if(null != item && uID == item.uniqueID)
				item.SetSelected(bSelect, type);
		}
	}

	/// <summary>
	/// All highlights are cleared first, then each given player's card is marked by uniqueID.
	/// </summary>
	public void SetCardSelect(List<PlayerBase> lstBase, bool bSelect, Card.SelectType type = Card.SelectType.Dest)
	{
		ResetCardSelect();
		for (int i = 0; i < lstBase.Count; i++)
		{
			SetCardSelect(lstBase[i].uniqueID, bSelect, type);
		}
	}

	#endregion

}
