/*
 * Shows one reward line made of a title, a value text, an optional item icon, an optional
 * information button and an optional event multiplier badge. Every ApplyItem, ApplyGold and
 * ApplyPoint overload first calls SetDefault for title, button and badge, then one SetItem method
 * to fill the value text. Each value setter shows "-" when there is nothing to display. Item lists
 * are rendered as item names joined with newlines. The information button forwards clicks to the
 * callback stored by SetActiveBtnInfo.
 */
using UnityEngine;
using System.Collections.Generic;


public class MatchRewardViewFrameUI : UIBase
{
	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_Value;
	[SerializeField]private UILabel label_EventValue;
	[SerializeField] private UIButton button_Information;

	[SerializeField] private Unit.ItemUnitUI unit_itemIcon;
	[SerializeField] private GameObject goEvent;
	public dgOnUIEvent onClickInformation{ get; set; }

	/// <summary>
	/// Unlike most overloads this one has no defaults, so the button flag and event value must be
	/// given.
	/// </summary>
	public void ApplyItem(int titleStringID, ItemUnit itemUnit, dgOnUIEvent onClickInfo, bool isInfo, double eventValue)
	{
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemValue(itemUnit);
	}

	public void ApplyItem(int titleStringID, int itemUID, long count, dgOnUIEvent onClickInfo = null, bool isInfo = false, double eventValue = 0)
	{
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemValue(itemUID, count);
	}

	public void ApplyItem(int titleStringID, List<ItemUnit> itemUnits, dgOnUIEvent onClickInfo, bool isInfo, double eventValue = 0)
	{
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemValue(itemUnits);
	}

	public void ApplyItem(int titleStringID, List<int> itemUIDs, List<long> itemCounts, dgOnUIEvent onClickInfo, bool isInfo, double eventValue)
	{
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemValue(itemUIDs, itemCounts);
	}

	public void ApplyGold(int titleStringID, int gold, dgOnUIEvent onClickInfo, bool isInfo = false, double eventValue = 0)
	{
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemGold(gold);
	}

	public void ApplyPoint(int titleStringID, int point, dgOnUIEvent onClickInfo = null, bool isInfo = false, double eventValue = 0)
	{
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemPoint(point);
	}

	public void SetDefault(int titleStringID, dgOnUIEvent onClickInfo, bool isInfo, double eventValue = 0)
	{
		SetTitle(titleStringID);
		SetActiveBtnInfo(isInfo, onClickInfo);
		SetActiveEvent(eventValue);
	}

	#region public function

	public void SetTitle(int stringID)
	{
		SetTitle(Manage.Utility.GetString(stringID));
	}

	public void SetTitle(string title)
	{
		UIUtil.SetLabel(label_Title, title);
	}

	/// <summary>
	/// The icon is hidden for an invalid item, but the item and tooltip are still applied to it.
	/// </summary>
	public void SetItemIcon(ItemUnit item, Unit.ItemUnitUI.ToolTip tooltip = null)
	{
		UIUtil.SetActive(unit_itemIcon, item.isValid);
		if (null != unit_itemIcon)
		{
			unit_itemIcon.SetToolTip(tooltip, false);
			unit_itemIcon.Apply(item);
		}
	}

	/// <summary>
	/// Same as the overload above, except the icon prefab is replaced before the item is applied.
	/// </summary>
	public void SetItemIcon(ItemUnit item, UIResc rcIcon, Unit.ItemUnitUI.ToolTip tooltip = null)
	{
		UIUtil.SetActive(unit_itemIcon, item.isValid);
		if (null != unit_itemIcon)
		{
			unit_itemIcon.SetToolTip(tooltip, false);
			unit_itemIcon.SetItemIconPrefab(rcIcon);
			unit_itemIcon.Apply(item);
		}
	}

	public void SetItemValue(int stringID)
	{
		UIUtil.SetLabel(label_Value, Manage.Utility.GetString(stringID));
	}

	public void SetItemValue(ItemUnit item)
	{
		SetItemValue(item.itemID, item.itemCount);
	}

	public void SetItemValue(int itemUID, long count)
	{
		// A zero or negative item id counts as no reward.
		if(0 >= itemUID)
		{
			UIUtil.SetLabel(label_Value, "-");
			return;
		}

		UIUtil.SetLabel(label_Value, Manage.Utility.GetItemName(itemUID, count, true));
	}

	public void SetItemValue(List<ItemUnit> itemUnits)
	{
		if(null == itemUnits || 1 > itemUnits.Count)
		{
			UIUtil.SetLabel(label_Value, "-");
			return;
		}

		string value = string.Empty;

		// The first name starts the text and every later name follows a newline, so no separator
		// leads or trails.
		for(int icount = 0; icount < itemUnits.Count; ++icount)
		{
			if(0 == icount)
				value = Manage.Utility.GetItemName(itemUnits[icount].itemID, itemUnits[icount].itemCount, true);
			else
			{
				value += "\n";
				value += Manage.Utility.GetItemName(itemUnits[icount].itemID, itemUnits[icount].itemCount, true);
			}
		}

		UIUtil.SetLabel(label_Value, value);
	}

	/// <summary>
	/// itemCounts is read at the same index as itemUIDs, so it needs at least as many entries.
	/// </summary>
	public void SetItemValue(List<int> itemUIDs, List<long> itemCounts)
	{
		if(1 > itemUIDs.Count)
		{
			UIUtil.SetLabel(label_Value, "-");
			return;
		}

		string value = string.Empty;
		
		for(int icount = 0; icount < itemUIDs.Count; ++icount)
		{
			if(0 == icount)
				value = Manage.Utility.GetItemName(itemUIDs[icount], itemCounts[icount], true);
			else
			{
				value += "\n";
				value += Manage.Utility.GetItemName(itemUIDs[icount], itemCounts[icount], true);
			}
		}

		UIUtil.SetLabel(label_Value, value);
	}

	/// <summary>
	/// Lists the first maxCount items and counts the rest, then formats with stringID from the text
	/// and that count. Example: 5 items and maxCount 3 list items 0 to 2 and pass overCount 2; with
	/// no overflow the plain list is shown. Item 0 is always listed, even when maxCount is 0.
	/// </summary>
	public void SetItemValueAndCount(int stringID, long maxCount, List<ItemUnit> itemUnits)
	{
		if(null == itemUnits || 1 > itemUnits.Count)
		{
			UIUtil.SetLabel(label_Value, "-");
			return;
		}

		string value = string.Empty;
		int overCount = 0;

		for(int icount = 0; icount < itemUnits.Count; ++icount)
		{
			if(0 == icount)
				value = Manage.Utility.GetItemName(itemUnits[icount].itemID, itemUnits[icount].itemCount, true);
			else if(maxCount <= icount)
				overCount++;
			else
			{
				value += "\n";
				value += Manage.Utility.GetItemName(itemUnits[icount].itemID, itemUnits[icount].itemCount, true);
			}
		}

		UIUtil.SetLabel(label_Value, 0 < overCount ? Manage.Utility.GetStringFormat(stringID, value, overCount) : value);
	}

	public void SetItemGold(int gold)
	{
		if(0 >= gold)
		{
			UIUtil.SetLabel(label_Value, "-");
			return;
		}

		// A positive amount is formatted as money text and then placed into string 911319.
		UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(911319, Manage.Utility.GetMoneyText(gold)));
	}

	public void SetItemPoint(int point)
	{
		if(0 >= point)
		{
			UIUtil.SetLabel(label_Value, "-");
			return;
		}

		UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(911320, point));
	}

	void SetActiveEvent(double value)
	{
		// A positive value shows the badge as "X value"; zero or below hides it.
		var isActive = 0 < value ? true : false;
		UIUtil.SetActive(goEvent, isActive);
		
		if (isActive)
			UIUtil.SetLabel(label_EventValue, string.Format("X {0}", value));
	}

	/// <summary>
	/// The callback is stored even when the button is hidden.
	/// </summary>
	public void SetActiveBtnInfo(bool isActive, dgOnUIEvent onClickInfo)
	{
		this.onClickInformation = onClickInfo;
		UIUtil.SetActive(button_Information, isActive);
	}	

	#endregion

	public void OnClickInformation()
	{
		// The sound plays even when no callback is set.
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickInformation)
			onClickInformation();
	}
}
