using UnityEngine;
using TeamManage.Equip;

/// <summary>The player sort choices of the equipment player list: Apply opens the box with the
/// current sort marked (as RosterInvenSortBoxUI does), a line a sort in its list; a click reports the
/// chosen sort and closes it.</summary>
public class EquipManagePlayerSortBoxUI : UIBase
{
	public GameObject goSortList = null;
	public UILabel label_List = null;
	public System.Action<PlayerSortType> onClickPlayerSort;
	public PlayerSortType sortType { get; private set; }

	public override void Init()
	{
		base.Init();
		CloseSortUI();
	}

	public void Apply(PlayerSortType type)
	{
		sortType = type;
		SetActive(true);
		UIUtil.SetActive(goSortList, true);
		// the names the list's label shows (EquipmentPlayerSelectPlayerListUI.GetCurSortName)
		PlayerSortType[] sorts = { PlayerSortType.Latest, PlayerSortType.HighOverall, PlayerSortType.LowOverall };
		int[] names = { 929026, 929083, 929084 };
		UIUtil.SetChoiceList(label_List, sorts, type, t => Manage.Utility.GetString(names[System.Array.IndexOf(sorts, t)]));
	}

	public void CloseSortUI() { UIUtil.SetActive(goSortList, false); if (isActive) SetActive(false); }

	public void OnClickSort(PlayerSortType type)
	{
		sortType = type;
		CloseSortUI();
		if (null != onClickPlayerSort) onClickPlayerSort(type);
	}
}
