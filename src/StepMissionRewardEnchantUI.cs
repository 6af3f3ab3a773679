/*
 * Reward panel for an enchant step. It shows the player card before and after the step and, when
 * both item ID and count are positive, a reward item icon with a tooltip.
 */
using UnityEngine;
using Unit;

public class StepMissionRewardEnchantUI : UIBase
{
	[SerializeField]	UILabel		label_Title;
	[SerializeField]	PlayerBaseUI		prev_Enchant;
	[SerializeField]	PlayerBaseUI		next_Enchant;

	[SerializeField]	ItemUnitUI			rewardItem;
	[SerializeField]	UILabel				label_Count;

	public void ApplyPlayer(PlayerBase prev, PlayerBase next, int itemID = 0, int itemCount = 0) 
	{
		UIUtil.SetActive(this, true);

		UIUtil.SetLabel(label_Title, 938063);

		prev_Enchant.Apply( prev );
		next_Enchant.Apply( next );

		if( rewardItem != null && itemID > 0 && itemCount > 0 ) {
			rewardItem.SetViewer( new ItemUnitUI.Viewer(true, true, 0) );
			rewardItem.SetItemIconPrefab( new UIResc(AppResc.uiItemIcon64) );
			rewardItem.Apply( new ItemUnit(itemID ,itemCount) );
			rewardItem.SetToolTip( Singleton<ItemToolTip>.Inst );
		}
	}
}
