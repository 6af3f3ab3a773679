/*
 * Wraps a root GameObject and the ItemUnitUI built under it. Either Init overload creates that UI
 * on its first call and reuses it afterwards. Apply, SetStringColor and ActiveName then forward
 * item data and display settings to it, and Apply also decides whether the root is shown.
 */
using System;

using UnityEngine;

namespace Unit
{
    [System.Serializable]
    public struct ItemUnitUX
    {
		//--------------------------------------------------------------------
		public  GameObject		goItemRoot;
		//--------------------------------------------------------------------
		public  ItemUnitUI		gcItemUnit;
		//--------------------------------------------------------------------
		//--------------------------------------------------------------------
		public void		Init(UIResc rcItem, bool active)
		{
			// Only the first Init creates the UI, and later calls keep the existing instance.
			if (gcItemUnit == null)
			{
				gcItemUnit				 = UIBase.MakeUI<ItemUnitUI>(goItemRoot, rcItem, active, false);
			}
		}

		public void		Init(UIResc rcItem, ItemUnitUI.ToolTip tooltip = null)
		{
			if (gcItemUnit == null)
			{
				gcItemUnit				 = UIBase.MakeUI<ItemUnitUI>(goItemRoot, rcItem, true, false);
			}

			// MakeUI may yield null, so the tooltip is set only when creation succeeded.
			if (gcItemUnit != null)
			{
				gcItemUnit.SetToolTip(tooltip, false);
			}
		}
		//--------------------------------------------------------------------
		public void		Apply(ItemUnit item, bool check = true, bool enableOption = false)
		{
			if (gcItemUnit == null)
				return;

			// With check on, the root is shown or hidden by item.isValid; with it off, the root's
			// current active state is left as it is.
			if (check == true)
			{
				goItemRoot.SetActive(item.isValid);
			}

			// A hidden root skips the UI update, so its previous contents stay until it is shown
			// and applied again.
			if (goItemRoot.activeSelf == true)
			{
				gcItemUnit.Apply(item, enableOption);
			}
		}

		public void		SetStringColor(Color _color)
		{
			gcItemUnit.SetStringColor(_color);
		}

		public void		ActiveName(bool bActive)
		{
			gcItemUnit.ActiveName(bActive);
		}
		//--------------------------------------------------------------------
    }
}
