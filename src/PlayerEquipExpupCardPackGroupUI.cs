/*
 * Shows the card-pack material list for the equipment exp-up screen, plus a summary of the card
 * packs already used. Apply stores the SetInfo, passes its card-pack list to the nested
 * CardPackInvenListUI, marks selected cards and rebuilds the used-pack text. Adjust only redoes
 * the selection marks and the text, without rebuilding the list. The nested list's sort, click and
 * wrap callbacks are wired back to the outer class in Init, so Init must run before Apply.
 * Otherwise clicks go nowhere and sorting compares every pair as equal.
 */
using System.Collections.Generic;
using System.Text;
using EquipUpgrade.Expup;
using Manage;
using TeamManage.Equip;
using UnityEngine;

public class PlayerEquipExpupCardPackGroupUI : UIBase
{
	#region ClassDefine

	/// <summary>
	/// A scroll-view list of card packs that creates at most showItemCount item objects. It fills
	/// them with other entries through the wrap callback as the view scrolls.
	/// </summary>
	[System.Serializable]
	public class CardPackInvenListUI
	{
		[SerializeField]
		private GameObject root;
		[SerializeField]
		private UILabel label_CardPackTotalCount;
		[SerializeField]
		private GameObject go_NullGroup;
		[SerializeField]
		private UILabelGx label_Title;
		[SerializeField]
		private UILabelGx label_NullText;
		[SerializeField]
		private UIButtonGx button_MoveShop;
		[SerializeField]
		private global::Unit.ScrollViewUI unit_ScrollView;
		[SerializeField]
		private int showItemCount;

		/// <summary>
		/// This holds the same list object passed to Apply, so the in-place sort in Refresh also
		/// reorders the caller's list.
		/// </summary>
		private List<EquipExpUpHelper.HelpItem> lstCardPacks;

		public System.Action<EquipExpUpHelper.HelpItem> onClickCardPack;
		public System.Action<EquipExpupCardPackItemUI> onWrapUpdate;
		/// <summary>
		/// When unset, Sorting returns 0 for every pair and List.Sort keeps no particular order.
		/// </summary>
		public System.Comparison<EquipExpUpHelper.HelpItem> onSorting;

		/// <summary>
		/// This is null when no scroll view is assigned.
		/// </summary>
		public BetterList<GameObject> lstCardPackUIs { get { return null != unit_ScrollView ? unit_ScrollView.list : null; } }

		public void Init()
		{
			if (null != button_MoveShop)
			{
				UIUtil.SetLabel(button_MoveShop.gameObject, "Label_Name", 925257);
			}
		}

		public void Apply(SetInfo setInfo)
		{
			Apply(setInfo.lstCardPack);
		}

		public void Apply(List<EquipExpUpHelper.HelpItem> lstData)
		{
			this.lstCardPacks = lstData;

			if (unit_ScrollView != null)
			{
				unit_ScrollView.Init();
				unit_ScrollView.onWrapUpdate = UpdateScrollview;
			}

			SetActiveEmptyGroup(lstData == null || lstData.Count < 0 ? true : false);
			// Shows a count of zero when the list passed to Apply is null.
			SetCardPackMaterialCount();
			// Refresh decides the empty state again after the scroll view is cleared, which also
			// covers an empty list.
			Refresh();
		}

		public void Adjust(SetInfo setInfo)
		{
			SetCardSelect(setInfo.cardPackHelper.items);
		}

		private void OnClickCardPack(EquipExpUpHelper.HelpItem hpItem)
		{
			if (onClickCardPack != null)
				onClickCardPack(hpItem);
		}

		public void Refresh()
		{
			if (unit_ScrollView == null)
				return;

			ClearScrollView();

			if (lstCardPacks == null || lstCardPacks.Count <= 0)
			{
				SetActiveEmptyGroup(true);
				return;
			}
			SetActiveEmptyGroup(false);

			// Sorting happens before items are created, so item i and wrap index realIndex both
			// refer to the same sorted position in lstCardPacks.
			lstCardPacks.Sort(Sorting);

			unit_ScrollView.wrapContents.hideInactive = false;
			unit_ScrollView.SetWrapContents(lstCardPacks.Count);

			// Only the first entries get item objects now. For example, 20 packs with
			// showItemCount 8 create 8 items, and UpdateScrollview reuses them for the remaining
			// entries.
			int count = Mathf.Min(showItemCount, lstCardPacks.Count);

			for (int i = 0; i < count; i++)
			{
				if (lstCardPacks.Count <= i)
					return;

				EquipExpupCardPackItemUI item = unit_ScrollView.AddItem<EquipExpupCardPackItemUI>();
				if (item != null)
				{
					item.Init();
					item.Apply(lstCardPacks[i]);
					// The four-digit zero-padded name, such as "0007", keeps alphabetical name
					// order equal to index order for up to 10000 items.
					item.name = string.Format("{0:D4}", i);

					item.onClickCardPack = OnClickCardPack;
				}
			}

			unit_ScrollView.Reposition();
			unit_ScrollView.ResetPosition();

			unit_ScrollView.SortBasedOnScrollMovement();
		}

		public void ClearScrollView()
		{
			if (unit_ScrollView == null)
				return;

			unit_ScrollView.RemoveAll();
			unit_ScrollView.Clear();
		}

		/// <summary>
		/// This is the wrap callback. wrapIndex picks the recycled item object and realIndex picks
		/// the data entry. Indices past the end of the list leave the item unchanged.
		/// </summary>
		private void UpdateScrollview(GameObject go, int wrapIndex, int realIndex)
		{
			if (lstCardPacks == null || lstCardPacks.Count < 0)
				return;

			if (realIndex < lstCardPacks.Count)
			{
				EquipExpupCardPackItemUI item = unit_ScrollView.FindItem<EquipExpupCardPackItemUI>(wrapIndex);
				if (item != null)
				{
					item.Init();
					item.Apply(lstCardPacks[realIndex]);
					item.name = string.Format("{0:D4}", realIndex);

					item.onClickCardPack = OnClickCardPack;
				}

				// This is called even when no item was found. The outer SetSelected(item) ignores
				// null.
				if (onWrapUpdate != null)
					onWrapUpdate(item);
			}
		}

		/// <summary>
		/// The empty-state group and the scroll view are always shown opposite to each other.
		/// </summary>
		private void SetActiveEmptyGroup(bool bActive)
		{
			if (null != go_NullGroup)
				UIUtil.SetActive(go_NullGroup, bActive);

			if (null != unit_ScrollView)
				UIUtil.SetActive(unit_ScrollView, !bActive);
		}

		private void SetCardPackMaterialCount()
		{
			UIUtil.SetLabel(label_CardPackTotalCount, Manage.Utility.GetStringFormat(929161, lstCardPacks != null ? lstCardPacks.Count : 0));
		}

		int Sorting(EquipExpUpHelper.HelpItem lsb, EquipExpUpHelper.HelpItem rsb)
		{
			if (onSorting != null)
				return onSorting(lsb, rsb);

			return 0;
		}

		public void SetTitle(int titleNO)
		{
			SetTitle(Manage.Utility.GetString(titleNO));
		}

		public void SetTitle(string title)
		{
			UIUtil.SetLabel(label_Title, title);
		}

		public void SetNullText(int nullTextNO)
		{
			SetNullText(Manage.Utility.GetString(nullTextNO));
		}

		public void SetNullText(string nullText)
		{
			UIUtil.SetLabel(label_NullText, nullText);
		}

		public void SetActive_MoveShopButton(bool bActive)
		{
			if (button_MoveShop != null)
				UIUtil.SetActive(button_MoveShop, bActive);
		}

		public void ResetCardSelect()
		{
			for (int i = 0; i < unit_ScrollView.Count; ++i)
			{
				EquipExpupCardPackItemUI cardItem = unit_ScrollView.FindItem<EquipExpupCardPackItemUI>(i);
				if (cardItem != null)
				{
					cardItem.SetSelected(false);
				}
			}
		}

		/// <summary>
		/// This only turns selection on for every shown item whose uniqueID matches. It never
		/// clears other items.
		/// </summary>
		public void SetCardSelect(int uID)
		{
			for (int i = 0; i < unit_ScrollView.Count; ++i)
			{
				EquipExpupCardPackItemUI cardItem = unit_ScrollView.FindItem<EquipExpupCardPackItemUI>(i);
				if (cardItem != null && cardItem.helpItem.uniqueID == uID)
				{
					cardItem.SetSelected(true);
				}
			}
		}

		/// <summary>
		/// All marks are cleared first, so afterwards exactly the listed items that have an item
		/// object are selected.
		/// </summary>
		public void SetCardSelect(List<EquipExpUpHelper.HelpItem> lstBase)
		{
			ResetCardSelect();

			for (int i = 0; i < lstBase.Count; ++i)
			{
				SetCardSelect(lstBase[i].uniqueID);
			}
		}
	}

	#endregion // ClassDefine

	#region Fields

	[SerializeField]
	private UILabel label_UsedCardPackInfo;
	[SerializeField]
	private CardPackInvenListUI uiCardPackList;

	[SerializeField]
	private UILabel label_CurSortName;		//현재 정렬 컬럼

	[SerializeField]
	private EquipManageEquipmentSortBoxUI uiSortBox;

	public System.Action<EquipExpUpHelper.HelpItem> onClickCardPack;
	public System.Action onResetSelect;
	public System.Action onMoveShop;
	public System.Action<EquipSortType> onSortType;
	public System.Action<ExpupModeType> onModeChange;

	List<EquipExpUpHelper.HelpItem> customDatas;
	#endregion // Fields

	#region Property

	public BetterList<GameObject> lstCardUIs { get { return uiCardPackList != null ? uiCardPackList.lstCardPackUIs : null; } }
	/// <summary>
	/// This is the SetInfo from the last Apply. It is null before the first Apply, which
	/// OnClickSortBoxOpen, OnCardPackSort and OnSorting check for.
	/// </summary>
	public SetInfo setInfo { get; private set; }

	#endregion // Property

	#region Funcs


	public override void Init()
	{
		base.Init();

		if (uiCardPackList != null)
		{
			uiCardPackList.Init();
			uiCardPackList.SetNullText(932166);
			uiCardPackList.onClickCardPack = this.OnClickCardPack;
			uiCardPackList.onWrapUpdate = SetSelected;
			uiCardPackList.onSorting = OnSorting;
		}

		if (null != uiSortBox)
		{
			uiSortBox.Init();
			uiSortBox.onClickEquipmentSort = OnEquipSort;
		}

		SetStaticUI();
	}

	void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_ModeTitle", 929154);
		UIUtil.SetLabel(transform, "Label_CardPacklReset", 929156);
		UIUtil.SetLabel(transform, "LabelGx_EquipItemMode", 932162);
		UIUtil.SetLabel(transform, "Label_NextTranscendDesc", 929160);
		UIUtil.SetLabel(transform, "LabelGx_MoveShop", 929118);
		UIUtil.SetLabel(transform, "Label_UsedCardPackDesc", 929155);
	}

	/// <summary>
	/// setInfo is stored before the list is built, because the sort callback OnSorting and
	/// SetSelected both read it.
	/// </summary>
	public void Apply(SetInfo setInfo)
	{
		this.setInfo = setInfo;

		customDatas = setInfo.lstCardPack;

		SetCardPackList();
		SetUsedCardPackInfo();

		OnCloseBox();
	}

	/// <summary>
	/// This reads the SetInfo stored by the last Apply rather than its argument, so Apply must have
	/// run first. The list is kept and only selection marks and the used-pack text are redone.
	/// </summary>
	public void Adjust(SetInfo setInfo)
	{
		SetSelected();
		SetUsedCardPackInfo();

		OnCloseBox();
	}

	void SetCardPackList()
	{
		uiCardPackList.Apply(this.setInfo);
		SetSelected();

		OnCloseBox();
	}

	/// <summary>
	/// Builds one formatted line per card-pack helper item from its name and usedCount, joined with
	/// "\n". Two items give "line1\nline2". When no pack is used, a single fixed string is shown
	/// instead.
	/// </summary>
	void SetUsedCardPackInfo()
	{
		UIUtil.SetLabel(label_CurSortName, Equip.Utility.GetCurSortName(setInfo.equipSortType));

		string stUsedCardPackInfo = string.Empty;
		if (setInfo.isUsedCardPack == true)
		{
			StringBuilder sb = new StringBuilder();

			sb.Length = 0;
			int index = 0;
			foreach (var item in setInfo.cardPackHelper.items)
			{
				// A newline goes before every item except the first, so there is no trailing line
				// break.
				if (0 < index)
					sb.Append("\n");

				sb.Append(Manage.Utility.GetStringFormat(932165, Manage.Utility.GetString(item.itemNameID), item.usedCount));
				index++;
			}

			stUsedCardPackInfo = sb.ToString();
		}
		else
		{
			stUsedCardPackInfo = Manage.Utility.GetString(932167);
		}

		UIUtil.SetLabel(label_UsedCardPackInfo, stUsedCardPackInfo);
	}

	/// <summary>
	/// This is the wrap-update target, and each item sets its own selected state from the stored
	/// setInfo.
	/// </summary>
	public void SetSelected(EquipExpupCardPackItemUI item)
	{
		if (null != item)
		{
			item.SetSelected(setInfo);
		}
	}

	/// <summary>
	/// Only card objects that currently exist are visited, not every entry in the list.
	/// </summary>
	public void SetSelected()
	{
		if (lstCardUIs != null && 0 < lstCardUIs.size)
		{
			foreach (GameObject card in lstCardUIs)
			{
				EquipExpupCardPackItemUI cardItem = card.GetComponent<EquipExpupCardPackItemUI>();
				if (null != cardItem)
				{
					cardItem.SetSelected(setInfo);
				}
			}
		}
	}

	void OnClickCardPack(EquipExpUpHelper.HelpItem hpItem)
	{
		if (onClickCardPack != null)
			onClickCardPack(hpItem);
	}

	#region Event


	public void OnClickSortBoxOpen()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (null != setInfo && null != uiSortBox)
		{
			uiSortBox.Apply(setInfo.equipSortType);
		}
	}

	public void OnCloseBox()
	{
		UIUtil.SetActive(uiSortBox, false);
	}

	public void OnClickReset()
	{
		if (onResetSelect != null)
			onResetSelect();
	}

	public void OnClickEquipItemMode()
	{
		if (onModeChange != null)
			onModeChange(ExpupModeType.EquipItem);
	}

	public void OnClickMoveShop()
	{
		if (onMoveShop != null)
			onMoveShop();
	}

	public void OnEquipSort(EquipSortType type)
	{
		if (onSortType != null)
			onSortType(type);
	}
	#endregion

	/// <summary>
	/// The whole group is rebuilt only when SetEquipItemSortType returns true. Apply then re-sorts
	/// the list with the new type through OnSorting.
	/// </summary>
	public void OnCardPackSort(EquipSortType type)
	{
		if (setInfo == null)
			return;

		if (setInfo.SetEquipItemSortType(type) == true)
		{
			Apply(setInfo);
		}
	}

	/// <summary>
	/// Before setInfo exists, every pair compares as 0.
	/// </summary>
	int OnSorting(EquipExpUpHelper.HelpItem lsb, EquipExpUpHelper.HelpItem rsb)
	{
		if (null != setInfo)
		{
			return EquipUpgrade.Expup.Utility.Sorting(setInfo.equipSortType, lsb, rsb);
		}

		return 0;
	}

	public void OnSoundByOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnSoundByMenu()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}
	#endregion // Funcs
}
