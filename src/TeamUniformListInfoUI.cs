/*
 * Shows the owned uniforms as grid rows and forwards equip or delete taps, by item UID, to the
 * handlers the owner sets; Apply or RefreshRosterNo stores the roster and redraws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Uniform list of the equipment screen for one roster: equip or delete an owned uniform.</summary>
public class TeamUniformListInfoUI : UIBase
{
	public GameObject goConfirmBox = null;
	public UIGrid grid_Uniforms = null;
	public UniformInfoItemUI item_Uniform = null;   // the row the prefab repeats, one an owned uniform
	private List<UniformInfoItemUI> rows = new List<UniformInfoItemUI>();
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
		// The list is handed over by ref and whatever comes back is stored before the grid reads
		// it.
		Manage.App.Uniform.GatherUniformItems(ref list);
		uniforms = list;
		// Each row is drawn from the user's team ID and its uniform's item ID.
		grid_Uniforms.FillRows(rows, item_Uniform, uniforms, (row, data) => row.Apply(Singleton<UserBase>.Inst.TeamID, data.nItemID));
	}

	/// <summary>
	/// With no handler set, a tap does nothing.
	/// </summary>
	public void OnClickEquip(int itemUID) { if (null != onEquipUniform) onEquipUniform(itemUID); }
	public void OnClickDelete(int itemUID) { if (null != onDeleteUniform) onDeleteUniform(itemUID); }
	public void OnCloseBoxs() { UIUtil.SetActive(goConfirmBox, false); }
}
