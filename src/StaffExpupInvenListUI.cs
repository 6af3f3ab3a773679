/*
 * Inventory pane of the exp-up screen that connects a small-card list and the filter and sort
 * boxes to a Staff.Expup.SetInfo. Init wires the child callbacks. Apply stores the SetInfo, loads
 * the list matching isTarget, re-marks selection and closes both boxes. Filter and sort choices
 * are written to the SetInfo, and the list is reloaded only when the setter reports a change. A
 * card shows as selected (Src) when its uniqueID is in selMaterialBases.
 */
using System;
using UnityEngine;

public class StaffExpupInvenListUI : UIBase
{
	public 		System.Action<int>													onStaffSelect				= null;
	/// <summary>
	/// Raised when a card in the list is tapped, through OnClickCard.
	/// </summary>
	public		System.Action<StaffBase>											onClickCard					= null;
	public		System.Action<Staff.FilterType>										onFilterType				= null;
	public		System.Action<Staff.SortType>										onSortType					= null;

	public		Staff.Expup.SetInfo													setInfo						{ get; private set; }

	[SerializeField]
	private		StaffSmallCardListUI												uiSmallCardList;
	public		StaffInvenFilterBoxUI												uiFilterBox;
	public		StaffInvenSortBoxUI													uiSortBox;

	private BetterList<GameObject> lstCardUIs { get { return null != uiSmallCardList ? uiSmallCardList.lstCardUIs : null; } }

	public	override	void							Init						()
	{
		base.Init();

		if (null != uiSmallCardList)
		{
			uiSmallCardList.Init();
			uiSmallCardList.SetNullText(929529);
			uiSmallCardList.onFilter							= OnFiltering;
			uiSmallCardList.onClickBase							= OnClickCard;
			// Used as the wrap callback, so recycled cards re-derive their selection from setInfo.
			uiSmallCardList.onWrapUpdate						= SetSelected;
			uiSmallCardList.onSorting							= OnSorting;
		}
		if (null != uiFilterBox)
		{
			uiFilterBox.Init();
			uiFilterBox.onFilterType							= OnStaffFilter;
			uiFilterBox.onCloseEvent							= OnCloseBox;
		}
		if (null != uiSortBox)
		{
			uiSortBox.Init();
			uiSortBox.onSortType								= OnStaffSort;
			uiSortBox.onCloseEvent								= OnCloseBox;
		}
		SetStaticUI();
	}

	private	void							SetStaticUI					()
	{
	}

	public	void							Apply						(Staff.Expup.SetInfo _setInfo)
	{
		setInfo													= _setInfo;
		ApplyList();
	}

	private	void							ApplyList					()
	{
		// When isTarget is set, the list shows the materials with the second Apply argument false.
		// Otherwise it shows the targets with it true.
		if (setInfo.isTarget)
		{
			uiSmallCardList.Apply(setInfo.lstMaterial, false);
		}
		else
		{
			uiSmallCardList.Apply(setInfo.lstTartget, true);
		}
		// Marked after the list is rebuilt, so the new rows get their selection.
		SetSelected();
		OnCloseBox();
	}

	public	void							ResetFilter					()
	{
		if (null != setInfo)
		{
			// Only changes setInfo; nothing reloads until Apply is called.
			setInfo.SetFilterType						(Staff.FilterType.None);
			setInfo.SetSortType							(Staff.SortType.NewCoach);
		}
	}

	public	void							SetSelected					(StaffCardUI item)
	{
		if (null != item)
			item.SetSelected							(IsEqurlsByWrapCard(item.staffBase), StaffCard.SelectType.Src);
	}

	public	void							SetSelected					()
	{
		if (null != lstCardUIs && 0 < lstCardUIs.size)
		{
			foreach (var obj in lstCardUIs)
			{
				StaffCardUI cardUI											= obj.GetComponent<StaffCardUI>();
				if (null != cardUI)
					cardUI.SetSelected							(IsEqurlsByWrapCard(cardUI.staffBase), StaffCard.SelectType.Src);
			}
		}
	}

	private	bool							IsEqurlsByWrapCard			(StaffBase stBase)
	{
		if (null != stBase)
		{
			// Matches by uniqueID. setInfo must already be set, which Apply ensures.
			foreach (var item in setInfo.selMaterialBases)
			{
				if (item.uniqueID == stBase.uniqueID)
					return true;
			}
		}

		return false;
	}

	private	void							OnClickCard						(StaffBase stBase)
	{
		if (null != onClickCard)
			onClickCard(stBase);
	}

	public	void							OnClickFilterBoxOpen		()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (null != setInfo && null != uiFilterBox)
			uiFilterBox.Apply							(setInfo.filterType);
	}
	public	void							OnClickSortBoxOpen			()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (null != setInfo && null != uiSortBox)
			uiSortBox.Apply								(setInfo.sortType);
	}

	public	void							OnCloseBox					()
	{
		UIUtil.SetActive							(uiFilterBox, false);
		UIUtil.SetActive							(uiSortBox, false);
	}

	public	void							OnStaffFilter				(Staff.FilterType type)
	{
		if (null == setInfo)
			return;

		// Reloads only when the setter returns true, so picking the current filter does nothing.
		if (setInfo.SetFilterType						(type))
			Apply										(setInfo);
	}

	public	void							OnStaffSort					(Staff.SortType type)
	{
		if (null == setInfo)
			return;

		if (setInfo.SetSortType							(type))
			Apply										(setInfo);
	}

	private	bool							OnFiltering					(StaffBase stBase)
	{
		if (null != setInfo)
			return Staff.Utility.Filtering									(setInfo.filterType, stBase);

		// Without setInfo every card is rejected.
		return false;
	}

	private	int								OnSorting					(StaffBase lsb, StaffBase rsb)
	{
		if (null != setInfo)
			return Staff.Utility.Sorting									(setInfo.sortType, lsb, rsb, true);

		return 0;
	}
}
