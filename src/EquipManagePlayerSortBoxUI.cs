using UnityEngine;
using TeamManage.Equip;

/// <summary>The player sort choices of the equipment player list.</summary>
public class EquipManagePlayerSortBoxUI : UIBase
{
	public GameObject goSortList = null;
	public System.Action<PlayerSortType> onClickPlayerSort;
	public PlayerSortType sortType { get; private set; }

	public void Apply(PlayerSortType type) { sortType = type; }
	public void CloseSortUI() { UIUtil.SetActive(goSortList, false); }

	public void OnClickSort(PlayerSortType type)
	{
		Apply(type);
		CloseSortUI();
		if (null != onClickPlayerSort) onClickPlayerSort(type);
	}
}
