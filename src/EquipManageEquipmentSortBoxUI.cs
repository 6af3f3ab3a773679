using UnityEngine;
using TeamManage.Equip;

/// <summary>The equipment sort choices (high, low, latest): Apply opens the box with the current sort
/// marked (as RosterInvenSortBoxUI does), a line a sort in its list; a click reports the chosen sort
/// and closes it.</summary>
public class EquipManageEquipmentSortBoxUI : UIBase
{
	public delegate void dgOnClickEquipmentSort(EquipSortType type);

	public GameObject goSortList = null;
	public UILabel label_List = null;
	public dgOnClickEquipmentSort onClickEquipmentSort;
	public EquipSortType sortType { get; private set; }

	public override void Init()
	{
		base.Init();
		CloseSortUI();
	}

	public void Apply(EquipSortType type)
	{
		sortType = type;
		OpenSortUI();
	}

	public void OpenSortUI()
	{
		SetActive(true);
		UIUtil.SetActive(goSortList, true);
		UIUtil.SetChoiceList(label_List, new[] { EquipSortType.High, EquipSortType.Low, EquipSortType.Latest }, sortType, Equip.Utility.GetCurSortName);
	}

	public void CloseSortUI() { UIUtil.SetActive(goSortList, false); if (isActive) SetActive(false); }

	public void OnClickSort(EquipSortType type)
	{
		sortType = type;
		CloseSortUI();
		if (null != onClickEquipmentSort) onClickEquipmentSort(type);
	}

	public void OnClickHigh() { OnClickSort(EquipSortType.High); }
	public void OnClickLow() { OnClickSort(EquipSortType.Low); }
	public void OnClickLatest() { OnClickSort(EquipSortType.Latest); }
}
