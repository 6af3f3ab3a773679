using System;
using UnityEngine;

/// <summary>One exp card pack of the equipment exp-up list: its name, exp, the count held and the
/// count picked (as StaffExpCardPackItemUI shows a staff pack); a click reports its item.</summary>
public class EquipExpupCardPackItemUI : UIBase
{
	public UILabel label_ItemDesc = null;
	public UILabel label_ExpValue = null;
	public UILabel label_ItemCount = null;
	public UILabel label_ItemUsedCount = null;
	public GameObject goSelected = null;
	public Action<EquipExpUpHelper.HelpItem> onClickCardPack;
	public EquipExpUpHelper.HelpItem helpItem { get; private set; }

	public void Apply(EquipExpUpHelper.HelpItem item)
	{
		helpItem = item;
		SetLabels();
	}

	/// <summary>The pack's labels; the count picked changes as the pack is picked (the set info's
	/// helper holds this item).</summary>
	void SetLabels()
	{
		if (null == helpItem) return;
		UIUtil.SetLabel(label_ItemDesc, Manage.Utility.GetString(helpItem.itemNameID));
		UIUtil.SetLabel(label_ExpValue, string.Format("{0} {1}", Manage.Utility.GetString(929463), Manage.Utility.GetMoneyText(null != helpItem.expData ? helpItem.expData.exp : 0)));
		UIUtil.SetLabel(label_ItemCount, Manage.Utility.GetStringFormat(929464, Manage.Utility.GetMoneyText(helpItem.holdCount)));
		UIUtil.SetLabel(label_ItemUsedCount, Manage.Utility.GetStringFormat(929465, Manage.Utility.GetMoneyText(helpItem.usedCount), Manage.Utility.GetMoneyText(helpItem.holdCount)));
	}

	public void SetSelected(bool selected) { UIUtil.SetActive(goSelected, selected); }

	public void SetSelected(EquipUpgrade.Expup.SetInfo setInfo)
	{
		SetLabels();
		SetSelected(null != setInfo && null != helpItem && null != setInfo.cardPackHelper && setInfo.cardPackHelper.IsEqurls(helpItem));
	}

	public void OnClickCardPack() { if (null != onClickCardPack && null != helpItem) onClickCardPack(helpItem); }
}
