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
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// the names the list's label shows (EquipmentPlayerSelectPlayerListUI.GetCurSortName)
		foreach (var t in new[] { new { type = PlayerSortType.Latest, name = 929026 }, new { type = PlayerSortType.HighOverall, name = 929083 }, new { type = PlayerSortType.LowOverall, name = 929084 } })
		{
			if (0 < sb.Length) sb.Append("\n");
			sb.Append(t.type == type ? "> " : "  ").Append(Manage.Utility.GetString(t.name));
		}
		UIUtil.SetLabel(label_List, sb.ToString());
	}

	public void CloseSortUI() { UIUtil.SetActive(goSortList, false); if (isActive) SetActive(false); }

	public void OnClickSort(PlayerSortType type)
	{
		sortType = type;
		CloseSortUI();
		if (null != onClickPlayerSort) onClickPlayerSort(type);
	}
}
