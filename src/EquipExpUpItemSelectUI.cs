using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>The exp-up items to feed an equipment (the items of the target's grade), a line an item
/// with its name, exp, the count held and the count picked; plus/minus per item (the item id).</summary>
public class EquipExpUpItemSelectUI : UIBase
{
	public UILabel label_Items = null;
	public Action<int> onPlus;
	public Action<int> onMinus;
	public EquipExpUpHelper helper { get; private set; }

	public void Apply(EquipExpUpHelper helper)
	{
		this.helper = helper;
		StringBuilder sb = new StringBuilder();
		if (null != helper)
		{
			foreach (EquipExpUpHelper.HelpItem item in helper.items)
			{
				if (0 < sb.Length) sb.Append("\n");
				sb.AppendFormat("{0}  {1} +{2}  {3}  {4}", Manage.Utility.GetString(item.itemNameID), Manage.Utility.GetString(929463), Manage.Utility.GetMoneyText(item.itemExp),
					Manage.Utility.GetStringFormat(929464, Manage.Utility.GetMoneyText(item.holdCount)),
					Manage.Utility.GetStringFormat(929465, Manage.Utility.GetMoneyText(item.usedCount), Manage.Utility.GetMoneyText(item.holdCount)));
			}
		}
		UIUtil.SetLabel(label_Items, sb.ToString());
	}

	public void OnClickPlus(int itemID) { if (null != onPlus) onPlus(itemID); }
	public void OnClickMinus(int itemID) { if (null != onMinus) onMinus(itemID); }
}
