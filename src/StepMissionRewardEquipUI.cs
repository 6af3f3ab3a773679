/*
 * Reward panel for an equipment step. It shows the item before and after the step, an optional
 * reward item when ID and count are both positive, and a title naming the next item's type.
 */
using UnityEngine;
using Unit;

public class StepMissionRewardEquipUI : UIBase
{
	[SerializeField]	UILabel			label_Title;
	[SerializeField]	ItemIconUI		prev_Equip;
	[SerializeField]	ItemIconUI		next_Equip;

	[SerializeField]	ItemUnitUI			rewardItem;
	[SerializeField]	UILabel				label_Count;

	public void ApplyEquip(EquipBase prevEquip, EquipBase nextEquip, int itemID = 0, int itemCount = 0) 
	{
		UIUtil.SetActive(this, true);

		if( prevEquip != null ) prev_Equip.Apply( prevEquip.itemID, true );
		if( nextEquip != null ) next_Equip.Apply( nextEquip.itemID, true );

		if( rewardItem != null && itemID > 0 && itemCount > 0 ) {
			rewardItem.SetViewer( new ItemUnitUI.Viewer(true, true, 0) );
			rewardItem.SetItemIconPrefab( new UIResc(AppResc.uiItemIcon64) );
			rewardItem.Apply( new ItemUnit(itemID ,itemCount) );
			rewardItem.SetToolTip( Singleton<ItemToolTip>.Inst );
		}

		// The title is set only when there is a next item. One format is used for an upgrade,
		// where both items are present, and the other for a new item.
		if( nextEquip != null ) {
			string name = Equip.Utility.GetCurFilterName(nextEquip.enum_EquipType);
			if( prevEquip != null && nextEquip != null ) UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(938065, new object[1]{name}));
			else 										UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(938064, new object[1]{name}));
		}
	}
}
