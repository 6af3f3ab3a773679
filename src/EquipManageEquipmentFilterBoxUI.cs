using System;
using UnityEngine;
using TeamManage.Equip;

/// <summary>The equipment kind filter: Apply opens the box with the current kind marked (as
/// RosterInvenSortBoxUI does), a line a kind in its list; a click reports the chosen kind and closes it.</summary>
public class EquipManageEquipmentFilterBoxUI : UIBase
{
	public delegate void dgOnClickEquipmentFilter(EquipFilterType type);

	public GameObject goFilterList = null;
	public UILabel label_List = null;
	public dgOnClickEquipmentFilter onClickEquipmentFilter;
	public EquipFilterType filterType { get; private set; }

	public override void Init()
	{
		base.Init();
		CloseFilterUI();
	}

	public void Apply(EquipFilterType type)
	{
		filterType = type;
		OpenFilterUI();
		UIUtil.SetChoiceList(label_List, (EquipFilterType[])Enum.GetValues(typeof(EquipFilterType)), type, Equip.Utility.GetCurFilterName);
	}

	public void OpenFilterUI() { SetActive(true); UIUtil.SetActive(goFilterList, true); }
	public void CloseFilterUI() { UIUtil.SetActive(goFilterList, false); if (isActive) SetActive(false); }

	public void OnClickFilter(EquipFilterType type)
	{
		filterType = type;
		CloseFilterUI();
		if (null != onClickEquipmentFilter) onClickEquipmentFilter(type);
	}
}
