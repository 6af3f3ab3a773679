/*
 * Shows pack items from a StaffExpupHelper or a plain list in a wrapping scroll view, with
 * filtering, sorting and tap handling left to delegates the caller assigns. Apply keeps the list,
 * re-initialises the scroll view, hooks its wrap callback and calls Refresh. Refresh clears the
 * rows, filters into lstFilters, sorts that list, sizes the wrap content to the full filtered
 * count and creates at most showItemCount rows. UpdateScrollview refills recycled rows from
 * lstFilters by real index. The selection helpers walk the created rows and match them by unique
 * id. Init must run first, because it labels the shop button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unit;
using Manage;

public class StaffExpCardPackListUI : UIBase
{
	/// <summary>
	/// Raised only through OnClickCard; rows built here are wired to OnClickBase instead.
	/// </summary>
	public	System.Action<int>												onClickCard = null;
	public	System.Action<StaffExpupHelper.HelpItem>						onClickBase = null;
	/// <summary>
	/// Raised after a recycled row is refilled, and also when FindItem found no row, in which case
	/// it receives null.
	/// </summary>
	public	System.Action<StaffExpCardPackItemUI>							onWrapUpdate = null;
	public	System.Action													onWrapUpdatex = null;
	/// <summary>
	/// When left null, Filtering lets every item through.
	/// </summary>
	public Manage.Filtering<StaffExpupHelper.HelpItem>						onFilter = null;
	/// <summary>
	/// When left null, Sorting returns 0 for every pair, so the order is whatever List.Sort leaves,
	/// which is not guaranteed to keep the input order.
	/// </summary>
	public System.Comparison<StaffExpupHelper.HelpItem>						onSorting = null;

	[SerializeField]
	private		ScrollViewUI										unit_ScrollView = null;
	[SerializeField]
	private		GameObject											go_NullGroup = null;
	[SerializeField]
	private		UILabelGx											label_Title = null;
	[SerializeField]
	private		UILabelGx											label_NullText = null;

	[SerializeField]
	private		UIButtonGx											button_MoveShop = null;

	[SerializeField]
	private		int													showItemCount = 0;

	/// <summary>
	/// Holds the caller's list reference as given, and is what every Refresh filters from.
	/// </summary>
	private List<StaffExpupHelper.HelpItem>				lstStaffs = null;
	/// <summary>
	/// Result of the last Refresh, and the index source for UpdateScrollview.
	/// </summary>
	private List<StaffExpupHelper.HelpItem>				lstFilters = null;

	public	BetterList<GameObject> lstCardUIs { get { return null != unit_ScrollView ? unit_ScrollView.list : null; } }
	public	bool		isRosterResistedActive { get; private set; }






	public	override	void			Init				()
	{
		base.Init();

		// button_MoveShop is used without a null check, so it must be assigned before Init.
		UIUtil.SetLabel(button_MoveShop.gameObject, "Label_Name", 925257);
	}

	public	void		Apply				(StaffExpupHelper expHelper, bool isRosterResistedActive = false)
	{
		if (expHelper != null)
		{
			// A null helper makes this a no-op, which leaves the previous list and rows in place.
			Apply(expHelper.items, isRosterResistedActive);
		}
	}

	public	void		Apply				(List<StaffExpupHelper.HelpItem> lstStaffs, bool isRosterResistedActive = false)
	{
		this.lstStaffs									= lstStaffs;
		if (null != unit_ScrollView)
		{
			unit_ScrollView.Init();
			// Set again on every Apply, after the scroll view's Init, so recycled rows always call
			// back into this instance.
			unit_ScrollView.onWrapUpdate				= UpdateScrollview;
		}
		this.isRosterResistedActive						= isRosterResistedActive;

		SetActiveEmptyGroup(null == lstStaffs || lstStaffs.Count < 0 ? true : false);
		// Refresh makes the final empty-state decision from the filtered count.
		Refresh();
	}

	



	public	void		OnClickCard			(int uID)
	{
		if (null != onClickCard)
			onClickCard(uID);
	}

	public	void		OnClickBase			(StaffExpupHelper.HelpItem stBase)
	{
		if (null != onClickBase)
			onClickBase(stBase);
	}

	public	void		OnClickMoveShop		()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		ShopPopUp.Open();
	}




	public	void		Refresh				()
	{
		if (null == unit_ScrollView)
			return;

		// Rows are cleared before the null-list check, so a null list leaves an empty scroll view.
		unit_ScrollView.RemoveAll();

		if (null == lstStaffs)
			return;

		lstFilters									= Manage.Utility.Filter<StaffExpupHelper.HelpItem>(lstStaffs, Filtering);

		if (null == lstFilters || lstFilters.Count <= 0)
		{
			SetActiveEmptyGroup(true);
			return;
		}

		SetActiveEmptyGroup(false);

		lstFilters.Sort(Sorting);

		unit_ScrollView.wrapContents.hideInactive		= false;
		// The wrap content gets the whole filtered count, even though fewer rows may be created
		// below.
		unit_ScrollView.SetWrapContents(lstFilters.Count);
		int cardCount									= Mathf.Min(showItemCount, lstFilters.Count);
		for (int iCnt = 0; iCnt < cardCount; ++iCnt)
		{
			if (lstFilters.Count <= iCnt)
				return;

			StaffExpCardPackItemUI cardUI				= unit_ScrollView.AddItem<StaffExpCardPackItemUI>();
			if (null != cardUI)
			{
				cardUI.Init();
				cardUI.Apply(lstFilters[iCnt]);
				// Zero-padded names keep name order equal to list order. For example, index 7
				// becomes "0007" and 12 becomes "0012".
				cardUI.transform.name					= string.Format("{0:D4}", iCnt);
				cardUI.onClickCardPack					= OnClickBase;
			}
		}

		// Lay the rows out, scroll back to the start, then re-sort by scroll position, in that
		// order.
		unit_ScrollView.Reposition();
		unit_ScrollView.ResetPosition();
		unit_ScrollView.SortBasedOnScrollMovement();
	}

	public	void		ClearScrollView		()
	{
		if (null == unit_ScrollView)
			return;

		unit_ScrollView.RemoveAll();
		unit_ScrollView.Clear();
	}

	private	void		UpdateScrollview	(GameObject go, int wrapIndex, int realIndex)
	{
		// Before any Refresh has filtered, wrap updates are ignored.
		if (null == lstFilters || lstFilters.Count < 0)
			return;

		// Indices past the filtered count leave the row's old contents untouched.
		if (realIndex < lstFilters.Count)
		{
			StaffExpCardPackItemUI cardUI				= unit_ScrollView.FindItem<StaffExpCardPackItemUI>(wrapIndex);
			if (null != cardUI)
			{
				cardUI.Init();
				cardUI.Apply(lstFilters[realIndex]);
				cardUI.transform.name					= string.Format("{0:D4}", realIndex);
				cardUI.onClickCardPack					= OnClickBase;
			}
		
			if (null != onWrapUpdate)
				onWrapUpdate(cardUI);
		}
	}

	private	void		SetActiveEmptyGroup	(bool bActive)
	{
		// The empty group and the scroll view are always shown opposite to each other.
		if (null != go_NullGroup)
			UIUtil.SetActive(go_NullGroup, bActive);

		if (null != unit_ScrollView)
			UIUtil.SetActive(unit_ScrollView, !bActive);
	}

	private	bool		Filtering			(StaffExpupHelper.HelpItem staffBase)
	{
		if (null != onFilter)
			return onFilter(staffBase);

		return true;
	}

	private	int			Sorting				(StaffExpupHelper.HelpItem lsb, StaffExpupHelper.HelpItem rsb)
	{
		if (null != onSorting)
			return onSorting(lsb, rsb);
		
		return 0;
	}

	public	void		SetTitle			(int titleNO)
	{
		SetTitle(Manage.Utility.GetString(titleNO));
	}
	public	void		SetTitle			(string title)
	{
		UIUtil.SetLabel(label_Title, title);
	}

	public	void		SetNullText			(int nullTextNO)
	{
		SetNullText(Manage.Utility.GetString(nullTextNO));
	}
	public	void		SetNullText			(string nullText)
	{
		UIUtil.SetLabel(label_NullText, nullText);
	}

	public	void		SetActive_MoveShopButton(bool bActive)
	{
		if (null != button_MoveShop)
			UIUtil.SetActive(button_MoveShop, bActive);
	}

	/// <summary>
	/// Clears the selection of every pack row made so far.
	/// </summary>
	public	void		ResetCardSelect		()
	{
		// Rows are visited by index through FindItem, and unit_ScrollView is not null-checked
		// here. Clearing always uses SelectType.Dest, whatever type was used to select.
		for (int iCnt = 0; iCnt < unit_ScrollView.Count; ++iCnt)
		{
			StaffExpCardPackItemUI cardUI	= unit_ScrollView.FindItem<StaffExpCardPackItemUI>(iCnt);
			if (null != cardUI)
				cardUI.SetSelected(false, StaffCard.SelectType.Dest);
		}
	}

	public	void		SetCardSelect		(int uID, bool bSelect, StaffCard.SelectType type = StaffCard.SelectType.Dest)
	{
		for (int iCnt = 0; iCnt < unit_ScrollView.Count; ++iCnt)
		{
			StaffExpCardPackItemUI cardUI	= unit_ScrollView.FindItem<StaffExpCardPackItemUI>(iCnt);
			// Every row whose uniqueID matches is updated, so duplicate ids are all changed.
			if (null != cardUI && cardUI.uniqueID == uID)
				cardUI.SetSelected(bSelect, type);
		}
	}

	public	void		SetCardSelect		(List<StaffBase> lstBase, bool bSelect, StaffCard.SelectType type = StaffCard.SelectType.Dest)
	{
		// Resetting first means only the listed ids stay selected. With rows 3, 5 and 9 and a list
		// holding 5, only 5 ends up selected. lstBase must not be null.
		ResetCardSelect();

		for (int iCnt = 0; iCnt < lstBase.Count; ++iCnt)
			SetCardSelect(lstBase[iCnt].uniqueID, bSelect, type);
	}
}
