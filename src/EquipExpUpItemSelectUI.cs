using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The exp-up items to feed an equipment, with plus/minus per item.</summary>
public class EquipExpUpItemSelectUI : UIBase
{
	public Action<int> onPlus;
	public Action<int> onMinus;
	public EquipExpUpHelper helper { get; private set; }

	public void Apply(EquipExpUpHelper helper) { this.helper = helper; }

	public void OnClickPlus(int itemID) { if (null != onPlus) onPlus(itemID); }
	public void OnClickMinus(int itemID) { if (null != onMinus) onMinus(itemID); }
}
