/*
 * Singleton entry point for the item tooltip: Show opens the window through MainUI.ActiveUI and
 * forwards to it, while Hide only looks the window up with GetUI.
 */
using UnityEngine;
using Card;
using Unit;
using Manage;


public class ItemToolTip : Singleton<ItemToolTip>, ItemUnitUI.ToolTip
{
	public void Show(ItemUnit item, GameObject go, float showTime = float.MaxValue)
	{
		ItemToolTipUI ui = MainUI.ActiveUI<ItemToolTipUI>(UI.ItemToolTip, new UIResc(AppResc.uiItemToolTip));
		if(null != ui)
		{
			ui.Show(item, go, showTime);
		}
	}

	public void Hide()
	{
		ItemToolTipUI ui = MainUI.GetUI<ItemToolTipUI>(UI.ItemToolTip);
		if(null != ui)
		{
			ui.Hide();
		}
	}
}
