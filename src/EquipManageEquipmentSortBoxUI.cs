using UnityEngine;
using TeamManage.Equip;

/// <summary>The equipment sort choices (high, low, latest); a click reports the chosen sort.</summary>
public class EquipManageEquipmentSortBoxUI : UIBase
{
	public delegate void dgOnClickEquipmentSort(EquipSortType type);

	public GameObject goSortList = null;
	public dgOnClickEquipmentSort onClickEquipmentSort;
	public EquipSortType sortType { get; private set; }

	public void Apply(EquipSortType type) { sortType = type; }
	public void OpenSortUI() { UIUtil.SetActive(goSortList, true); }
	public void CloseSortUI() { UIUtil.SetActive(goSortList, false); }

	public void OnClickSort(EquipSortType type)
	{
		Apply(type);
		CloseSortUI();
		if (null != onClickEquipmentSort) onClickEquipmentSort(type);
	}

	public void OnClickHigh() { OnClickSort(EquipSortType.High); }
	public void OnClickLow() { OnClickSort(EquipSortType.Low); }
	public void OnClickLatest() { OnClickSort(EquipSortType.Latest); }
}
