using UnityEngine;
using TeamManage.Equip;

/// <summary>The equipment kind filter; a click reports the chosen kind.</summary>
public class EquipManageEquipmentFilterBoxUI : UIBase
{
	public delegate void dgOnClickEquipmentFilter(EquipFilterType type);

	public GameObject goFilterList = null;
	public dgOnClickEquipmentFilter onClickEquipmentFilter;
	public EquipFilterType filterType { get; private set; }

	public void Apply(EquipFilterType type) { filterType = type; }
	public void OpenFilterUI() { UIUtil.SetActive(goFilterList, true); }
	public void CloseFilterUI() { UIUtil.SetActive(goFilterList, false); }

	public void OnClickFilter(EquipFilterType type)
	{
		Apply(type);
		CloseFilterUI();
		if (null != onClickEquipmentFilter) onClickEquipmentFilter(type);
	}
}
