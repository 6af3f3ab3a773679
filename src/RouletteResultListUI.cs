/*
 * Shows roulette results in a fixed set of serialized item slots. ApplyResult fills and shows one
 * slot by index with a tooltip and the 42 icon prefab, and ClearResult hides every slot.
 */
using UnityEngine;
using Unit;
using Roulette.App;
using Manage.App;

public class RouletteResultListUI : UIBase
{
	[SerializeField] ItemUnitUI[] slot_ResultItems = new ItemUnitUI[10];

	public override void Init()
	{
		base.Init();
	}

	public override void Clear ()
	{
		base.Clear();
	}

	public void ApplyResult(int index, ItemUnitEx item)
	{
		// Indexes outside the slot array are ignored rather than throwing.
		ItemUnitUI ui = (0 <= index && index < slot_ResultItems.Length) ? slot_ResultItems[index] : null;
		if(null != ui)
		{
			UIUtil.SetActive(ui, true);
			ui.SetToolTip(Singleton<ItemToolTip>.Inst);
			ui.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon42));
			ui.SetViewer(new ItemUnitUI.Viewer(true, true));
			ui.Apply(new ItemUnit(item.itemID, item.itemCount));
		}
	}

	public void ClearResult()
	{
		foreach(var item in slot_ResultItems)
		{
			UIUtil.SetActive(item, false);
		}
	}
}
