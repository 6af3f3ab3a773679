using System;
using UnityEngine;
using TeamManage.Equip;

/// <summary>The player position filter of the equipment player list: Apply opens the box with the
/// current position marked (as RosterInvenSortBoxUI does), a line a position in its list (the names
/// the list's label shows); a click reports the chosen position and closes it.</summary>
public class EquipManagePlayerFilterBoxUI : UIBase
{
	public GameObject goFilterList = null;
	public UILabel label_List = null;
	public System.Action<PlayerFilterType> onClickPlayerFilter;
	public PlayerFilterType filterType { get; private set; }

	public override void Init()
	{
		base.Init();
		CloseFilterUI();
	}

	public void Apply(PlayerFilterType type)
	{
		filterType = type;
		SetActive(true);
		UIUtil.SetActive(goFilterList, true);
		// 929100 all, 929101-929112 the positions in the enum's order (EquipmentPlayerSelectPlayerListUI)
		UIUtil.SetChoiceList(label_List, (PlayerFilterType[])Enum.GetValues(typeof(PlayerFilterType)), type, t => Manage.Utility.GetString(929100 + (int)t));
	}

	public void CloseFilterUI() { UIUtil.SetActive(goFilterList, false); if (isActive) SetActive(false); }

	public void OnClickFilter(PlayerFilterType type)
	{
		filterType = type;
		CloseFilterUI();
		if (null != onClickPlayerFilter) onClickPlayerFilter(type);
	}
}
