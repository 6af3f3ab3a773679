/*
 * Shows one equipment slot of the mission card. It is hidden until the mission starts, then shows
 * the item's icon if the slot holds an item, or else the empty-slot sprite chosen by slot index
 * and pitcher flag.
 */
using UnityEngine;

[System.Serializable]
public class StepMissionEquipItemUI
{
	public UISprite 			sprite_Empty;
	public Unit.ItemIconUI		uiEquipIcon;

	//---------------------------------------------------------------------------
	public void Apply(int slot, bool bPitcher, EquipBase equipItem, bool isStarted)
	{
		UIUtil.SetActive(sprite_Empty, (isStarted==true) && (equipItem == null));
		uiEquipIcon.gameObject.SetActive((isStarted==true) && (equipItem != null));

		if( isStarted == true ) {
			if( equipItem != null ) {
				uiEquipIcon.Apply(equipItem.itemID, true);
			} else {
				UIUtil.SetSprite(sprite_Empty, Manage.App.PlayerEquip.Utility.GetSlotIconName(slot, bPitcher));
			}
		}
	}
}
