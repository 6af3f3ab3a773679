using UnityEngine;
using TeamManage.Equip;

/// <summary>Roster tabs of the equipment player list (roster A, roster B, not in a roster).</summary>
public class EquipManageRosterFilterBoxUI : UIBase
{
	public System.Action<RosterType> onClickFilter;
	public RosterType filterType { get; private set; }

	public void Apply(RosterType type) { filterType = type; }

	public void OnClickFilter(RosterType type)
	{
		Apply(type);
		if (null != onClickFilter) onClickFilter(type);
	}
}
