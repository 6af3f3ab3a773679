/*
 * Runs the staff upgrade screen: a list of upgradeable staff from StaffManager, a card panel and a
 * cost/grade panel for the selected staff, filter and sort boxes, and an upgrade button. Init
 * hooks the child UIs to this class: the list calls Filtering and Sorting, which read selFilter
 * and selSort, and reports card clicks to OnClickStaff. Apply resets filter and sort, reloads the
 * list, and then shows either the empty panel or the panels for the given staff. A card click
 * passes through IsAbleUpgrade and then toggles the selection. The upgrade button passes the
 * selected staff's uniqueID to onClickUpgrade only if that check still passes. Init must run
 * before Apply, because the callbacks are set in Init.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// ------------------------------------------------------------------
// staff upgrade scene ui
// ------------------------------------------------------------------
public class StaffUpgradeSceneUI : UIBase
{
	#region variable
	[SerializeField]
	Unit.StringUIs stringUIs;

	[SerializeField]
	GameObject go_Event;

	[SerializeField]
	GameObject go_Empty;

	[SerializeField]
	GameObject go_Card;

	[SerializeField]
	GameObject go_Item;

	[SerializeField]
	CardInfoUI uiCard;

	[SerializeField]
	ItemUseUI uiItemUse;

	[SerializeField]
	UIButton button_Upgrade;

	[SerializeField]
	StaffSmallCardListUI uiInvenList;

	[SerializeField]
	StaffInvenFilterBoxUI uiFilter;

	[SerializeField]
	StaffInvenSortBoxUI uiSort;

	/// <summary>
	/// The selected staff, or null when nothing is selected and the empty panel is shown;
	/// SetButton, isSelect and OnClickUpgrade all read it.
	/// </summary>
	StaffBase selStaff;
	/// <summary>
	/// Fetched again from StaffManager on every Apply and handed to the list UI.
	/// </summary>
	List<StaffBase> lst;

	/// <summary>
	/// Read by Filtering and Sorting each time the list refreshes; Apply resets them to None and
	/// Grade.
	/// </summary>
	Staff.FilterType selFilter;
	Staff.SortType selSort;

	/// <summary>
	/// Receives the selected staff's uniqueID; it is skipped while no listener is set.
	/// </summary>
	public Action<int> onClickUpgrade;

	bool isSelect
	{
		get
		{
			return selStaff != null ? true : false;
		}
	}
	#endregion

	#region UIBase
	/// <summary>
	/// Each child reference is null-checked, so a missing serialized part is skipped rather than
	/// failing the whole Init.
	/// </summary>
	public override void Init()
	{
		base.Init();

		{
			StaticUIs();
		}
		{
			if(uiCard != null)
			{
				uiCard.Init();
			}

			if(uiItemUse != null)
			{
				uiItemUse.Init();
			}
		}
		{
			if(uiInvenList != null)
			{
				uiInvenList.SetTitle(929528);
				uiInvenList.SetNullText(929755);
				// The list calls these during its own refresh, and they read the current selFilter
				// and selSort, so changing either field and calling Refresh is enough to reorder
				// the list.
				uiInvenList.onFilter = Filtering;
				uiInvenList.onSorting = Sorting;
				uiInvenList.onClickCard = OnClickStaff; 
			}
			
			if(uiFilter != null)
			{
				uiFilter.Init();
				uiFilter.onFilterType = OnClickFilter;
				// The filter and sort boxes share OnCloseBox, so closing either one hides both.
				uiFilter.onCloseEvent = OnCloseBox;
			}

			if(uiSort != null)
			{
				uiSort.Init();
				uiSort.onSortType = OnClickSort;
				uiSort.onCloseEvent = OnCloseBox;
			}
		}
	}

	public override void Clear()
	{
		base.Clear();
	}
	#endregion

	#region main methods
	/// <summary>
	/// Fills slots 0 to 7 of stringUIs with fixed string-table entries; it runs once, from Init.
	/// </summary>
	void StaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 929643); // next grade text
		Unit.StringUIs.SetLabel(stringUIs, 1, 929644); // upgrade text
		Unit.StringUIs.SetLabel(stringUIs, 2, 929645); // next point text
		Unit.StringUIs.SetLabel(stringUIs, 3, 929646); // upgrade button text
		Unit.StringUIs.SetLabel(stringUIs, 4, 929647); // need item text
		Unit.StringUIs.SetLabel(stringUIs, 5, 929648); // use item count text
		Unit.StringUIs.SetLabel(stringUIs, 6, 929649); // staff item expup text
		Unit.StringUIs.SetLabel(stringUIs, 7, 929650); // select item text
	}

	void InitList()
	{
		lst = Singleton<StaffManager>.Inst.GetUpgradeStaffs();
	}

	/// <summary>
	/// With null, selStaff is cleared, the empty panel is shown and the upgrade button is disabled
	/// through NullSetting(true), but the list is still filled. With a staff, both panels are
	/// filled and the button is enabled. Unlike a card click, the staff passed here is not run
	/// through IsAbleUpgrade.
	/// </summary>
	public void Apply(StaffBase sBase)
	{
		// The reset comes before SetList, so the list is drawn with the default filter and sort
		// instead of the last ones chosen.
		ResetFilter();
		InitList();
		if(sBase == null)
		{
			selStaff = null;

			NullSetting(true);
			SetList(lst);

			return;
		}
		selStaff = sBase;

		NullSetting(false);
		SetCard();
		SetItemUse();
		SetList(lst);
		SetButton();
	}

	public void Refresh_Upgrade()
	{

	}

	public void Refresh_List()
	{
	
	}
	#endregion

	#region sub methods
	void ResetFilter()
	{
		selFilter = Staff.FilterType.None;
		selSort = Staff.SortType.Grade;
	}

	void SetCard()
	{
		if(uiCard != null)
		{
			uiCard.Apply(selStaff);
		}
	}

	void SetItemUse()
	{
		if(uiItemUse != null)
		{
			uiItemUse.Apply(selStaff);
		}
	}

	void SetList(List<StaffBase> lst)
	{
		if(uiInvenList != null)
		{
			uiInvenList.Apply(lst, true);
		}
	}

	/// <summary>
	/// The button's enabled state simply follows whether a staff is selected.
	/// </summary>
	void SetButton()
	{
		if(selStaff == null)
		{
			UIUtil.SetButton(button_Upgrade, false);
		}
		else
		{
			UIUtil.SetButton(button_Upgrade, true);
		}
	}

	/// <summary>
	/// Dereferences sBase, so it needs a non-null staff; OnClickStaff calls it only after
	/// IsAbleUpgrade has returned true, which rules out null.
	/// </summary>
	void OnEquip(StaffBase sBase)
	{
		selStaff = sBase;
		
		NullSetting(false);
		SetSelectCard(selStaff.uniqueID);

		SetCard();
		SetItemUse();
		SetButton();
	}

	/// <summary>
	/// Passing 0 to SetSelectCard clears the highlight on every card whose staff uniqueID is not 0.
	/// The card and item panels are not reset here, only hidden by NullSetting(true).
	/// </summary>
	void OnUnEquip()
	{
		selStaff = null;
		
		NullSetting(true);
		SetSelectCard(0);
	}
	
	/// <summary>
	/// Walks every card in the list and highlights only the one whose staff uniqueID equals uID,
	/// clearing the rest; entries without a StaffCardUI are skipped.
	/// </summary>
	void SetSelectCard(int uID)
	{
		if(uiInvenList == null || uiInvenList.lstCardUIs == null)
		{
			return;
		}
		
		for(int i = 0; i < uiInvenList.lstCardUIs.size; ++i)
		{
			StaffCardUI cardUI = uiInvenList.lstCardUIs[i].GetComponent<StaffCardUI>();
			if(cardUI != null)
			{
				cardUI.SetSelected(cardUI.staffBase.uniqueID == uID ? true : false,
                    StaffCard.SelectType.Dest);
			}
		}
	}
	
	/// <summary>
	/// The empty panel and the card/item panels are shown in turn, and the upgrade button is
	/// enabled only when the card panel is visible.
	/// </summary>
	void NullSetting(bool isNull)
	{
		UIUtil.SetActive(go_Empty, isNull);
		UIUtil.SetActive(go_Card, !isNull);
		UIUtil.SetActive(go_Item, !isNull);
		UIUtil.SetButton(button_Upgrade, !isNull);
	}
	#endregion

	#region event method
	/// <summary>
	/// Opens the box with the current filter, so it shows the choice that is active now.
	/// </summary>
	public void OnClickFilterBoxOpen()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if(uiFilter != null)
		{
			uiFilter.Apply(selFilter);
		}
	}

	public void OnClickSortBoxOpen()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if(uiSort != null)
		{
			uiSort.Apply(selSort);
		}
	}

	/// <summary>
	/// Stores the new filter and refreshes the list, which runs Filtering again with it.
	/// </summary>
	public void OnClickFilter(Staff.FilterType type)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		selFilter = type;
		if(uiInvenList != null)
		{
			uiInvenList.Refresh();
		}
	}

	/// <summary>
	/// Same as OnClickFilter, but for the sort order.
	/// </summary>
	public void OnClickSort(Staff.SortType type)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		selSort = type;
		if(uiInvenList != null)
		{
			uiInvenList.Refresh();
		}
	}

	bool Filtering(StaffBase staffBase)
	{
		return Staff.Utility.Filtering(selFilter, staffBase);
	}

	int Sorting(StaffBase lsb, StaffBase rsb)
	{
		return Staff.Utility.Sorting(selSort, lsb, rsb);
	}	

	public void OnCloseBox()
	{
		UIUtil.SetActive(uiFilter, false);
		UIUtil.SetActive(uiSort, false);
	}

	/// <summary>
	/// The sound always plays. The upgrade is sent only with a listener, a selection and a passing
	/// IsAbleUpgrade; the check runs again at click time, so its message shows and nothing is sent
	/// if the staff no longer qualifies.
	/// </summary>
	public void OnClickUpgrade()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		
		if(onClickUpgrade != null)
		{
			if(selStaff != null)
			{
				if(IsAbleUpgrade(selStaff) == true)
				{
					onClickUpgrade(selStaff.uniqueID);
				}
			}
		}
	}

	/// <summary>
	/// An id that is not found gives null, which IsAbleUpgrade rejects with no message. Example:
	/// with staff 12 selected, clicking 12 deselects it, and clicking an eligible 15 selects 15
	/// instead.
	/// </summary>
	void OnClickStaff(int uID)
	{
		StaffBase sBase = Singleton<StaffManager>.Inst.FindCard(uID);
		if(IsAbleUpgrade(sBase) == true)
		{
			if(isSelect == true && IsSameSelStaff(uID) == true)
			{	
				OnUnEquip();
			}
			else
			{
				OnEquip(sBase);
			}
		}
	}

	/// <summary>
	/// Returns false when nothing is selected.
	/// </summary>
	bool IsSameSelStaff(int uID)
	{
		bool bFlag = false;

		if(selStaff != null)
		{
			bFlag = (selStaff.uniqueID == uID) ? true : false;
		}
		
		return bFlag;
	}

	/// <summary>
	/// Checks run in order: max exp first, then kind, then grade, and the first failing blocking
	/// check shows its message. A failed kind check shows its message and returns false. A
	/// null sBase returns false with no message.
	/// </summary>
	bool IsAbleUpgrade(StaffBase sBase)
	{
		if(sBase != null)
		{
			if(sBase.isMaxExp == false)
			{
				MessageUI.Active(929654, -1f, true, false, null, true);
				return false;
			}
			
			if(sBase.isUpgradeKind == false)
			{
				MessageUI.Active(929655, -1f, true, false, null, true);
				return false;
			}
			
			if(sBase.isUpgradeGrade == false)
			{
				MessageUI.Active(929653, -1f, true, false, null, true);
				return false;	
			}
		}
		else
		{
			return false;
		}
		
		return true;	
	}
	#endregion

	#region class
	/// <summary>
	/// Panel with the staff's front and back cards and a next-grade preview. Init creates the two
	/// card instances once, and Apply fills them.
	/// </summary>
	[System.Serializable]
	public class CardInfoUI
	{
		public GameObject goRoot_Front;
		public StaffFrontCardUI prefab_Front;

		public GameObject goRoot_Back;
		public StaffBackCardUI prefab_Back;

		// sub ui 
		// next grade
		public UISprite sprite_NextGradeIcon;
		public UISprite sprite_NextGrade;
		public UILabel label_NextGrade;
		public UILabel label_Desc;

		// prefab
		StaffFrontCardUI uiFront;
		StaffBackCardUI uiBack;

		public void Init()
		{
			// Creates the instance only when none is held, so calling Init again adds no second
			// card.
			if(null == uiFront)
			{
				uiFront = UIUtil.GetPrefab<StaffFrontCardUI>(goRoot_Front, prefab_Front);
			}

			if(null == uiBack)
			{
				uiBack = UIUtil.GetPrefab<StaffBackCardUI>(goRoot_Back, prefab_Back);
			}
		}

		public void Apply(StaffBase sBase)
		{
			// A null staff leaves the panel showing whatever it held before.
			if(sBase == null) {	return;	}

            SetCard(sBase);

			SetNextGrade(sBase);
			SetNextDesc(sBase);
		}

		void SetCard(StaffBase sBase)
		{
			if(null != uiFront) { uiFront.Apply(sBase); }
			if(null != uiBack) { uiBack.Apply(sBase); }
		}

		/// <summary>
		/// The current grade's table row decides whether the next grade is shown as a sprite or a
		/// label. If SetStaffNextGrade returns false, the label and its icon are hidden.
		/// </summary>
		void SetNextGrade(StaffBase sBase)
		{
			StaffDefineGradeData gradeData = StaffDefineGradeTBL.GetData(sBase.grade);
			
			UIUtil.SetActive(label_NextGrade, !gradeData.isGradeSprite);
			UIUtil.SetActive(sprite_NextGrade, gradeData.isGradeSprite);
			UIUtil.SetActive(sprite_NextGradeIcon, true);
			
			if(gradeData.isGradeSprite) { UIUtil.SetSprite(sprite_NextGrade, StaffCard.Utility.GetGradeSpriteName(gradeData));}
			if(!Staff.Utility.SetStaffNextGrade(label_NextGrade, sprite_NextGradeIcon, UnitEnum.Size.Large, sBase))
			{
				UIUtil.SetActive(label_NextGrade, false);
				UIUtil.SetActive(sprite_NextGradeIcon, false);
			}
		}

		/// <summary>
		/// Builds the description from a format string, the position's display name and the staff's
		/// upgrade random value.
		/// </summary>
		void SetNextDesc(StaffBase sBase)
		{
			int randValue = Staff.Utility.GetStatUpgradeRandomValue(sBase);
			string desc = GetPositionString(sBase.enum_position);

			UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(929641, 
			                                                           desc, 
			                                                           randValue));
		}
		
		string GetPositionString(StaffPosition position)
		{
			switch(position)
			{
			case StaffPosition.Manager:
				return Manage.Utility.GetString(929658);

			case StaffPosition.Pitcher:
				return Manage.Utility.GetString(929656);

			case StaffPosition.Batter:
				return Manage.Utility.GetString(929657);
			}
			// Any position other than the three listed shows "-".
			return "-";
		}
	}

	/// <summary>
	/// Panel with the upgrade cost and the current and next grade side by side.
	/// </summary>
	[System.Serializable]
	public class ItemUseUI
	{
		public Unit.StringUIs stringUIs;

		// sub ui
		public UILabel label_Money; // need money

		public UISprite sprite_Money; // money icon

		public Unit.UnitSub.StaffGrade uiPrevGrade;
		public Unit.UnitSub.StaffGrade uiNextGrade;

		public void Init()
		{
			Unit.StringUIs.SetLabel(stringUIs, 0, 929651); // need gold
			Unit.StringUIs.SetLabel(stringUIs, 1, 929652);
		}

		public void Apply(StaffBase sBase)
		{
			// A null staff sets the cost to "-" and hides the grade labels and icons.
			if(sBase == null)
			{
				NullSetting();
				return;
			}

			SetMoney(sBase);
			SetGrade(sBase);
		}

		void SetMoney(StaffBase sBase)
		{
			// The cost row is looked up by position, kind and grade; if there is no row, the money
			// icon and label keep their previous values.
			StaffUpgradeData upgradeData = StaffUpgradeTBL.GetData(sBase.position, sBase.kind, sBase.grade);
			if(upgradeData != null)
			{				
				UIUtil.SetSprite(sprite_Money, GetMoneyIcon(upgradeData.moneyType));
				UIUtil.SetLabel(label_Money, Manage.Utility.GetMoneyText(upgradeData.moneyValue));
			}
		}

		/// <summary>
		/// Shows all four parts first, then lets later steps override their visibility. Example: a
		/// staff of grade 3 reads table rows 3 and 4, and if row 4 is missing the next grade's
		/// label and sprite keep the state SetStaffNextGrade left them in.
		/// </summary>
		void SetGrade(StaffBase sBase)
		{
			UIUtil.SetActive(uiPrevGrade.label_Grade, true);
			UIUtil.SetActive(uiPrevGrade.sprite_GradeIcon, true);
			
			UIUtil.SetActive(uiNextGrade.label_Grade, true);
			UIUtil.SetActive(uiNextGrade.sprite_GradeIcon, true);

			StaffCard.Utility.SetCardIcon(uiPrevGrade.sprite_GradeIcon, StaffCard.Utility.GetGradeIcon(sBase, uiPrevGrade.enum_Size));

			if(!Staff.Utility.SetStaffNextGrade
                (uiNextGrade.label_Grade, uiNextGrade.sprite_GradeIcon, uiNextGrade.enum_Size, sBase))
			{
				UIUtil.SetActive(uiNextGrade.label_Grade, false);
				UIUtil.SetActive(uiNextGrade.sprite_GradeIcon, false);
			}
			
			StaffDefineGradeData cgData = StaffDefineGradeTBL.GetData(sBase.grade);
			if(cgData != null)
			{
				UIUtil.SetActive(uiPrevGrade.label_Grade, !cgData.isGradeSprite);
				UIUtil.SetLabel(uiPrevGrade.label_Grade, StaffCard.Utility.GetGrade(cgData));
				
				UIUtil.SetActive(uiPrevGrade.sprite_Grade, cgData.isGradeSprite);
				UIUtil.SetSprite(uiPrevGrade.sprite_Grade, StaffCard.Utility.GetGradeSpriteName(cgData));			
			}
			
			StaffDefineGradeData ngData = StaffDefineGradeTBL.GetData(sBase.grade + 1);
			if(ngData != null)
			{
				UIUtil.SetActive(uiNextGrade.label_Grade, !ngData.isGradeSprite);
				UIUtil.SetLabel(uiNextGrade.label_Grade, StaffCard.Utility.GetGrade(ngData));
				
				UIUtil.SetActive(uiNextGrade.sprite_Grade, ngData.isGradeSprite);
				UIUtil.SetSprite(uiNextGrade.sprite_Grade, StaffCard.Utility.GetGradeSpriteName(ngData));			
			}
		}

		/// <summary>
		/// Point money maps to "CASH_GOLD_001", cash to "CASH_GOLD_002", and any other type to "-".
		/// </summary>
		string GetMoneyIcon(E_GAME_MONEY moneyType)
		{
			switch(moneyType)
			{
			case E_GAME_MONEY.eGM_POINT:
				ItemTBLData goldData = ItemTBL.GetData(Manage.App.Utility.GetDefaultGoldItemID());
				return "CASH_GOLD_001";
			case E_GAME_MONEY.eGM_CASH:
				ItemTBLData cashData = ItemTBL.GetData(Manage.App.Utility.GetDefaultCashItemID());
				return "CASH_GOLD_002";

			default:
				break;
			}

			return "-";
		}

		void NullSetting()
		{
			UIUtil.SetLabel(label_Money, "-");

			UIUtil.SetActive(uiPrevGrade.label_Grade, false);
			UIUtil.SetActive(uiPrevGrade.sprite_GradeIcon, false);
			
			UIUtil.SetActive(uiNextGrade.label_Grade, false);
			UIUtil.SetActive(uiNextGrade.sprite_GradeIcon, false);
		}
	}
	#endregion
}
