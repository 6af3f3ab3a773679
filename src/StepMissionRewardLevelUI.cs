/*
 * Reward panel for a level step. It shows the level before and after as text such as Lv.3 and
 * Lv.5, and an optional reward item when its ID and count are both positive.
 */
using UnityEngine;
using Unit;

public class StepMissionRewardLevelUI : UIBase
{
	[SerializeField]	UILabel		label_Title;
	[SerializeField]	UILabel		prev_Lv;
	[SerializeField]	UILabel		next_Lv;
	
	[SerializeField]	ItemUnitUI			rewardItem;
	[SerializeField]	UILabel				label_Count;

	public void ApplyLevel(int prevLv, int nextLv, int itemID = 0, int itemCount = 0) 
	{
		UIUtil.SetActive(this, true);

		UIUtil.SetLabel(prev_Lv, string.Format("Lv.{0}", prevLv));
		UIUtil.SetLabel(next_Lv, string.Format("Lv.{0}", nextLv));

		if( rewardItem != null && itemID > 0 && itemCount > 0 ) {
			rewardItem.SetViewer( new ItemUnitUI.Viewer(true, true, 0) );
			rewardItem.SetItemIconPrefab( new UIResc(AppResc.uiItemIcon64) );
			rewardItem.Apply( new ItemUnit(itemID ,itemCount) );
			rewardItem.SetToolTip( Singleton<ItemToolTip>.Inst );
		}
		
		UIUtil.SetLabel(label_Title, 938066);
	}
}
