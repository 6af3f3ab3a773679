using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The user's uniform items, a row each (a row's tap selects its uniform: OnSelect); the one
/// selected can be equipped or deleted, and expired ones are found.</summary>
public class TeamUniformListUI : UIBase
{
	public GameObject goEquipButton = null;
	public UIGrid grid_Uniforms = null;
	public UniformInfoItemUI item_Uniform = null;   // the row the prefab repeats, one an owned uniform
	private List<UniformInfoItemUI> rows = new List<UniformInfoItemUI>();

	private Action onSelect;
	private Action<int> onDelete;
	private Action<int> onEquip;
	private Action<ItemData> onExpire;

	public List<ItemData> uniforms { get; private set; } = new List<ItemData>();
	public int uSelectedInvenID { get; private set; }

	public void Apply(Action onSelect, Action<int> onDelete, Action<int> onEquip, Action<ItemData> onExpire)
	{
		this.onSelect = onSelect;
		this.onDelete = onDelete;
		this.onEquip = onEquip;
		this.onExpire = onExpire;
		Refresh();
	}

	public void Refresh()
	{
		List<ItemData> all;
		Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)ITEM_EFFECT_CATEGORY.Unifrm, out all);
		foreach (ItemData item in all)
			if (item.isExpire && null != onExpire) onExpire(item);
		List<ItemData> list = uniforms;
		Manage.App.Uniform.GatherUniformItems(ref list);
		uniforms = list;
		grid_Uniforms.FillRows(rows, item_Uniform, uniforms, (row, data) => row.Apply(Singleton<UserBase>.Inst.TeamID, data.nItemID));
	}

	public void OnSelect(int invenID)
	{
		uSelectedInvenID = invenID;
		if (null != onSelect) onSelect();
	}

	public void OnEquipEnable(bool enable) { UIUtil.SetActive(goEquipButton, enable); }
	public void OnClickEquip() { if (0 < uSelectedInvenID && null != onEquip) onEquip(uSelectedInvenID); }
	public void OnClickDelete() { if (0 < uSelectedInvenID && null != onDelete) onDelete(uSelectedInvenID); }
}
