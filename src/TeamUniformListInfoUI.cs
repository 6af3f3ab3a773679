using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Uniform list of the equipment screen for one roster: equip or delete an owned uniform.</summary>
public class TeamUniformListInfoUI : UIBase
{
	public GameObject goConfirmBox = null;
	public Action<int> onEquipUniform;
	public Action<int> onDeleteUniform;

	public int rosterNo { get; private set; }
	public List<ItemData> uniforms { get; private set; } = new List<ItemData>();

	public void Apply(int rosterNo)
	{
		this.rosterNo = rosterNo;
		Refresh();
	}

	public void RefreshRosterNo(int rosterNo) { Apply(rosterNo); }

	public void Refresh()
	{
		List<ItemData> list = uniforms;
		Manage.App.Uniform.GatherUniformItems(ref list);
		uniforms = list;
	}

	public void OnClickEquip(int itemUID) { if (null != onEquipUniform) onEquipUniform(itemUID); }
	public void OnClickDelete(int itemUID) { if (null != onDeleteUniform) onDeleteUniform(itemUID); }
	public void OnCloseBoxs() { UIUtil.SetActive(goConfirmBox, false); }
}
