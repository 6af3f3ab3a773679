/*
 * Shows the equipment chosen as exp-up materials in a scrolling grid of rows holding up to six
 * items each, with per-grade counts, selected and maximum material counts, and the exp-up item
 * selector. Apply stores the SetInfo, sorts setInfo.lstMaterial by setInfo.equipSortType, splits
 * it into rows and then calls Refresh. Refresh redraws the counts, grade icons, helper and
 * selection marks without rebuilding rows. Only three row objects exist, taken from a
 * GameObjectPool and recycled by UIWrapContent. Init must run before Apply so lstGroupDatas and
 * the child callbacks exist.
 */
using System;
using System.Collections.Generic;
using EquipUpgrade.Expup;
using Manage;
using TeamManage.Equip;
using UnityEngine;

public class PlayerEquipExpupEquipItemGroupUI : UIBase
{
	#region ClassDefine

	[Serializable]
	public class SelectCountInfoUI
	{
		[SerializeField]
		private UILabel label_Desc;
		[SerializeField]
		private UILabel label_EquipItemMaxCount;
		[SerializeField]
		private UILabel label_EquipItemSelCount;

		public void Init()
		{
			UIUtil.SetLabel(label_Desc, 929162);
		}

		public void Apply(SetInfo setInfo)
		{
			UIUtil.SetLabel(label_EquipItemSelCount, Manage.Utility.GetStringFormat(932160, setInfo.materialCount));
			UIUtil.SetLabel(label_EquipItemMaxCount, Manage.Utility.GetStringFormat(932161, setInfo.materialMaxCount));
		}
	}

	[Serializable]
	public class SelectGradeIconUI
	{
		[SerializeField]
		private UISprite sprite_Icon;
		[SerializeField]
		private UILabel label_Count;

		public int grade { get; private set; }
		/// <summary>
		/// The array position is zero-based while grades start at 1, so the icon at index 0 shows
		/// and counts grade 1.
		/// </summary>
		public int customGrade { get { return grade + 1; } }

		public void Init(int index)
		{
			grade = index;
			Equip.Utility.SetEquipGrade(sprite_Icon, Manage.Utility.GetEquipGradeIconName(customGrade), true);
		}

		public void Apply(SetInfo setInfo)
		{
			// The count is shown as "x" followed by the number, for example "x3".
			var count = setInfo.GetGradeCountByEquipMaterials(customGrade);
			UIUtil.SetLabel(label_Count, String.Format("x{0}", count));
		}
	}
	#endregion // ClassDefine

	#region Fields

	[SerializeField]
	private PlayerEquipExpupEquipItemGroupUI.SelectCountInfoUI uiSelectCountInfo;
	[SerializeField]
	private SelectGradeIconUI[] uiSelectedGradeIcons;

	[SerializeField]
	private GameObject goSpringPanel;
	[SerializeField]
	private UIPanel uiPanel;
	[SerializeField]
	private UIScrollView uiScrollView;
	[SerializeField]
	private UIGrid uiGrid;
	[SerializeField]
	private UIWrapContent uiWrapContent;

	[SerializeField]
	private UILabel label_MaterialTotalCount;	//총 선택한 재료 수
	[SerializeField]
	private UILabel label_CurSortName;		//현재 정렬 컬럼
	[SerializeField]
	private UILabel label_EmptyDesc;
	[SerializeField]
	private EquipExpUpItemSelectUI uiExpUpItemSelect;
	[SerializeField]
	private EquipManageEquipmentSortBoxUI uiEquipSortBox;

	private GameObjectPool goPoolWrap;
	/// <summary>
	/// The three pooled row components are recreated on every Apply. They stay null until the first
	/// Apply, so Refresh and SetSelected need Apply to have run once.
	/// </summary>
	private List<EquipSelectEquipInfosWrapItemsUI> wrapItems;

	List<EquipBase> customDatas;
	/// <summary>
	/// The material list is split into consecutive rows of wrapItemMaxCount. Only the last row may
	/// be shorter.
	/// </summary>
	List<List<EquipBase>> lstGroupDatas;

	/// <summary>
	/// wrapItemMaxCount is the number of equipment per row, and wrapLineMaxCount is the number of
	/// row objects that exist at once.
	/// </summary>
	int wrapItemMaxCount = 6;
	int wrapLineMaxCount = 3;

	public System.Action<int> onPlus;
	public System.Action<int> onMinus;
	public System.Action onResetSelect;
	public System.Action<EquipBase> onSelectEquip;
	public System.Action<EquipSortType> onSortType;
	public System.Action<ExpupModeType> onModeChange;
	#endregion // Fields

	#region Property
	public SetInfo setInfo { get; private set; }
	#endregion // Property

	#region Funcs

	public override void Init()
	{
		base.Init();

		if (lstGroupDatas == null)
			lstGroupDatas = new List<List<EquipBase>>();

		if (uiSelectCountInfo != null)
		{
			uiSelectCountInfo.Init();
		}

		if (uiSelectedGradeIcons != null && 0 < uiSelectedGradeIcons.Length)
		{
			int index = 0;
			foreach (SelectGradeIconUI gradeIcon in uiSelectedGradeIcons)
				gradeIcon.Init(index++);
		}

		if (null != uiExpUpItemSelect)
		{
			uiExpUpItemSelect.Init();
			uiExpUpItemSelect.onPlus = OnPlus;
			uiExpUpItemSelect.onMinus = OnMinus;
		}

		if (null != uiEquipSortBox)
		{
			uiEquipSortBox.Init();
			uiEquipSortBox.onClickEquipmentSort = OnEquipSort;
		}

		SetStaticUI();
	}

	void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_ModeTitle", 929154);
		UIUtil.SetLabel(transform, "Label_ExpupCancel", 900082);
		UIUtil.SetLabel(transform, "Label_MaterialReset", 929156);
		UIUtil.SetLabel(transform, "LabelGx_CardPackMode", 932163);
		UIUtil.SetLabel(transform, "Label_NextTranscendDesc", 929160);
		UIUtil.SetLabel(transform, "Label_UsedMaterialDesc", 929155);
		UIUtil.SetLabel(label_EmptyDesc, 929199);
	}

	public void Apply(SetInfo setInfo)
	{
		this.setInfo = setInfo;

		SetMaterialListGroup(setInfo);
		Refresh(setInfo);
	}

	public void Refresh(SetInfo setInfo)
	{
		this.setInfo = setInfo;

		SetSelectGradeIcons(setInfo);
		SetSelectCount(setInfo);
		SetExpupHelp(setInfo);
		SetSelected(setInfo);
	}

	public void SetSelected(SetInfo setInfo)
	{
		foreach (var wrapItem in wrapItems)
			wrapItem.SetSelected(setInfo);
	}

	void SetSelectGradeIcons(SetInfo setInfo)
	{
		if (uiSelectedGradeIcons != null && 0 < uiSelectedGradeIcons.Length)
		{
			foreach (SelectGradeIconUI gradeIcon in uiSelectedGradeIcons)
				gradeIcon.Apply(setInfo);
		}
	}

	void SetSelectCount(SetInfo setInfo)
	{
		uiSelectCountInfo.Apply(setInfo);
	}

	void SetExpupHelp(SetInfo _setInfo)
	{
		if (null != uiExpUpItemSelect)
		{
			uiExpUpItemSelect.Apply(_setInfo.expupHelper);
		}
	}

	/// <summary>
	/// The total label and empty text reflect the full material count. An empty list returns early,
	/// which leaves every row object hidden by InitWrapItems. Sort types other than the three
	/// listed keep the current order.
	/// </summary>
	void SetMaterialListGroup(SetInfo setInfo)
	{
		InitWrapItems();

		customDatas = setInfo.lstMaterial;

		UIUtil.SetLabel(label_MaterialTotalCount, Manage.Utility.GetStringFormat(929161, customDatas.Count));
		UIUtil.SetActive(label_EmptyDesc, customDatas.Count == 0 ? true : false);

		UIUtil.SetLabel(label_CurSortName, Equip.Utility.GetCurSortName(setInfo.equipSortType));

		if (customDatas == null || customDatas.Count <= 0)
			return;

		switch (setInfo.equipSortType)
		{
			case EquipSortType.High:
				customDatas.Sort(EquipBase.CompareHigh);
				break;
			case EquipSortType.Low:
				customDatas.Sort(EquipBase.CompareLow);
				break;
			case EquipSortType.Latest:
				customDatas.Sort(EquipBase.CompareLatest);
				break;
		}
		SetMaterialList();
	}

	void SetMaterialList()
	{
		if (customDatas != null)
		{
			int maximumGroupCount = 0;
			int minimumCount = 0;
			if (customDatas != null && 0 < customDatas.Count)
			{
				// For example, 14 materials give 14 / 6 = 2 full rows and a remainder of 2, so
				// three rows in total.
				maximumGroupCount = customDatas.Count / wrapItemMaxCount;
				minimumCount = customDatas.Count % wrapItemMaxCount;
			}

			int curCount = 0;
			lstGroupDatas.Clear();
			SetMaximumItem(maximumGroupCount, ref curCount, customDatas);
			SetMinimumItem(minimumCount, ref curCount, customDatas);

			// UIWrapContent counts rows from 0 downward, so 3 rows give indices -2 to 0.
			// SetWrapContent maps -realIndex back to a row.
			uiWrapContent.maxIndex = 0;
			uiWrapContent.minIndex = -(lstGroupDatas.Count - 1);
			uiWrapContent.onInitializeItem = SetWrapContent;

			// Row objects beyond the number of data rows stay inactive. For example, one data row
			// shows only the first object.
			for (int index = 0; index < wrapLineMaxCount; ++index)
			{
				wrapItems[index].gameObject.SetActive(!(lstGroupDatas.Count <= index));
				if (lstGroupDatas.Count > index)
				{
					wrapItems[index].Apply(lstGroupDatas[index]);
				}
			}

			uiWrapContent.SortBasedOnScrollMovement();
			uiScrollView.ResetPosition();

			// Scrolling is only enabled when there are at least two rows.
			uiScrollView.enabled = (2 <= lstGroupDatas.Count) ? true : false;
			SpringPanel springPanel = goSpringPanel.GetComponent<SpringPanel>();
			if (springPanel != null)
				springPanel.enabled = false;

			uiGrid.Reposition();
		}
		// Invoke calls OnInvork by name 0.3 seconds later to sort and reposition again, so the
		// string must match the method name.
		base.Invoke("OnInvork", 0.3f);
	}

	/// <summary>
	/// The pool is created once with capacity wrapLineMaxCount. Each call returns the previous rows
	/// to it and adds three fresh hidden rows under the wrap content.
	/// </summary>
	void InitWrapItems()
	{
		if (goPoolWrap == null)
		{
			goPoolWrap = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Equipment/EquipUpgradeBoxWrapItemsUI")), wrapLineMaxCount, wrapLineMaxCount);
		}

		if (null == wrapItems)
			wrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();

		ClearPool();

		for (int index = 0; index < wrapLineMaxCount; ++index)
		{
			wrapItems.Add(goPoolWrap.AddChild(uiWrapContent.gameObject).GetComponent<EquipSelectEquipInfosWrapItemsUI>());
			wrapItems[index].onSelectEquip = OnSelectEquip;
			wrapItems[index].Init();
			wrapItems[index].gameObject.SetActive(false);
		}

		uiGrid.Reposition();
		if (null != uiScrollView)
		{
			uiScrollView.enabled = true;
			uiScrollView.ResetPosition();
		}
	}

	void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
	{
		// realIndex is zero or negative here, so a realIndex of -2 selects lstGroupDatas[2] once
		// IsVilidWrapItem accepts it.
		int nRealIndex = realIndex == 0 ? 0 : Mathf.Abs(realIndex);
		if (IsVilidWrapItem(realIndex) == true)
		{
			go.GetComponent<EquipSelectEquipInfosWrapItemsUI>().Apply(lstGroupDatas[nRealIndex]);
			// Every row is re-marked after each wrap update, not just the recycled one.
			SetSelected(setInfo);
		}
	}

	bool IsVilidWrapItem(int realIndex)
	{
		int idx = -realIndex;
		if (0 <= idx && idx < lstGroupDatas.Count)
			return true;
		return false;
	}

	/// <summary>
	/// curCount is shared through ref, so SetMinimumItem continues from the index where the full
	/// rows stopped.
	/// </summary>
	void SetMaximumItem(int groupCount, ref int curCount, List<EquipBase> lstData)
	{
		if (0 < groupCount)
		{
			for (int i = 0; i < groupCount; ++i)
			{
				List<EquipBase> lstGroup = new List<EquipBase>();
				for (int oneCount = 0; oneCount < wrapItemMaxCount; ++oneCount)
					lstGroup.Add(lstData[curCount++]);
				lstGroupDatas.Add(lstGroup);
			}
		}
	}

	void SetMinimumItem(int remainCount, ref int curCount, List<EquipBase> lstData)
	{
		if (0 < remainCount)
		{
			List<EquipBase> lstGroup = new List<EquipBase>();
			for (int groupCount = 0; groupCount < remainCount; ++groupCount)
				lstGroup.Add(lstData[curCount++]);
			lstGroupDatas.Add(lstGroup);
		}
	}
	/// <summary>
	/// The grid is flagged for repositioning only when the pool reports that it removed children.
	/// </summary>
	void ClearPool()
	{
		if (goPoolWrap.Remove(uiWrapContent.gameObject))
			uiGrid.repositionNow = true;
		wrapItems.Clear();
	}

	void OnInvork()
	{
		uiWrapContent.SortBasedOnScrollMovement();
		uiGrid.Reposition();
	}

	#region Event

	void OnSelectEquip(EquipBase data)
	{
		if (onSelectEquip != null)
			onSelectEquip(data);
	}

	void OnPlus(int itemID)
	{
		if (onPlus != null)
			onPlus(itemID);
	}

	void OnMinus(int itemID)
	{
		if (onMinus != null)
			onMinus(itemID);
	}

	public void OnClickReset()
	{
		if (onResetSelect != null)
			onResetSelect();
	}

	public void OnClickSortBoxOpen()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// This reads setInfo without a null check, so Apply must have run first.
		uiEquipSortBox.Apply(setInfo.equipSortType);
	}

	public void OnCloseSortBox()
	{
		uiEquipSortBox.CloseSortUI();
	}

	public void OnEquipSort(EquipSortType type)
	{
		if (onSortType != null)
			onSortType(type);
	}

	public void OnClickCardPackMode()
	{
		if (onModeChange != null)
			onModeChange(ExpupModeType.CardPack);
	}

	#endregion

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
