using UnityEngine;
using TeamManage.Equip;

/// <summary>The player position filter of the equipment player list.</summary>
public class EquipManagePlayerFilterBoxUI : UIBase
{
	public GameObject goFilterList = null;
	public System.Action<PlayerFilterType> onClickPlayerFilter;
	public PlayerFilterType filterType { get; private set; }

	public void Apply(PlayerFilterType type) { filterType = type; }
	public void CloseFilterUI() { UIUtil.SetActive(goFilterList, false); }

	public void OnClickFilter(PlayerFilterType type)
	{
		Apply(type);
		CloseFilterUI();
		if (null != onClickPlayerFilter) onClickPlayerFilter(type);
	}
}
