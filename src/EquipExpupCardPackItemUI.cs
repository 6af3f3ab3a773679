using System;
using UnityEngine;

/// <summary>One exp card pack of the equipment exp-up list; a click reports its item.</summary>
public class EquipExpupCardPackItemUI : UIBase
{
	public UILabel label_Count = null;
	public GameObject goSelected = null;
	public Action<EquipExpUpHelper.HelpItem> onClickCardPack;
	public EquipExpUpHelper.HelpItem helpItem { get; private set; }

	public void Apply(EquipExpUpHelper.HelpItem item)
	{
		helpItem = item;
		UIUtil.SetLabel(label_Count, null != item ? item.remainCount.ToString() : "0");
	}

	public void SetSelected(bool selected) { UIUtil.SetActive(goSelected, selected); }

	public void SetSelected(EquipUpgrade.Expup.SetInfo setInfo)
	{
		SetSelected(null != setInfo && null != helpItem && null != setInfo.cardPackHelper && setInfo.cardPackHelper.IsEqurls(helpItem));
	}

	public void OnClickCardPack() { if (null != onClickCardPack && null != helpItem) onClickCardPack(helpItem); }
}
