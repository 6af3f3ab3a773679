/*
 * Holds one EquipUpgrade.SetInfo for a target equipment and sends it to onSelectEquip after every
 * change, whether a material pick, a reset or a sort. A sort picked in the box goes out through
 * onSortType and is stored only when the host calls OnEquiprSort back. OnClickExpup turns the
 * selected materials into unique ids and raises either onClickEnchant or onClickExpup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TeamManage.Equip;

/// <summary>
/// Equipment exp-up panel: a target piece and the equipment chosen as material. Apply sends the
/// request: enchant (transcend) when the target's exp is full, exp-up otherwise.
/// </summary>
public class EquipExpEnchantInfoUI : UIBase
{
	public EquipManageEquipmentSortBoxUI uiSortBox = null;

	public Action onClickSortOpen;
	public Action<EquipSortType> onSortType;
	public Action<int, List<int>> onClickEnchant;
	public Action<int, List<int>, List<ItemData>> onClickExpup;
	public Action<EquipUpgrade.SetInfo> onSelectEquip;

	public EquipUpgrade.SetInfo setInfo { get; private set; } = new EquipUpgrade.SetInfo(false);

	public void Apply(EquipBase target)
	{
		// A fresh SetInfo on each Apply, so materials and sort chosen for an earlier target do not
		// carry over.
		setInfo = new EquipUpgrade.SetInfo(false);
		setInfo.SetTargetEquip(target);
		// The sort box only reports the pick; setInfo's sort changes when OnEquiprSort is called.
		if (null != uiSortBox) uiSortBox.onClickEquipmentSort = OnSortPicked;
		Refresh();
	}

	public void Refresh()
	{
		if (null != onSelectEquip) onSelectEquip(setInfo);
	}

	public void OnSelectMaterial(EquipBase equip)
	{
		if (null == equip) return;
		setInfo.SetSelectEquip(equip);
		Refresh();
	}

	public void OnClickReset() { setInfo.selItemDatas.Clear(); Refresh(); }
	public void OnClickSortBoxOpen() { if (null != uiSortBox) uiSortBox.Apply(setInfo.equipSortType); }
	private void OnSortPicked(EquipSortType type) { if (null != onSortType) onSortType(type); }
	public void OnEquiprSort(EquipSortType type) { setInfo.SetEquipSortType(type); Refresh(); }
	public void OnClickSortOpen() { if (null != onClickSortOpen) onClickSortOpen(); }

	public void OnClickExpup()
	{
		EquipBase target = setInfo.targetEquip;
		if (null == target) return;
		var uids = new List<int>();
		foreach (EquipBase e in setInfo.selItemDatas) uids.Add(e.uniqueID);
		// A transcend target sends the enchant even with no material picked. Exp-up needs at least
		// one material and always passes an empty item list.
		if (target.isTranscend) { if (null != onClickEnchant) onClickEnchant(target.uniqueID, uids); }
		else if (0 < uids.Count && null != onClickExpup) onClickExpup(target.uniqueID, uids, new List<ItemData>());
	}
}
