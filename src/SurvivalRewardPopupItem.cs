/*
 * Renders one reward row. Apply stores the reward data, fills the win-count and fixed labels,
 * shows the item icon, switches between item and non-item groups by whether itemUID is positive,
 * and tints the bar and name for premium. SetAcuquire or SetPreAcuqire then toggle the acquired
 * mark and purchase sprite; both read data, so Apply must run first.
 */
using UnityEngine;
using Manage;

public class SurvivalRewardPopupItem : UIBase
{
	#region Serialize
	[SerializeField] Unit.ItemUnitUI itemUI;
	[SerializeField] UILabel label_Win;
	[SerializeField] UILabel label_Acqu;
	[SerializeField] UILabel label_Name;
	[SerializeField] GameObject go_Acqu;
	[SerializeField] UISprite sprite_Bar;
	[SerializeField] GameObject go_NonItemGroup;
	[SerializeField] UILabel label_NonItem;
	[SerializeField] GameObject go_ItemGroup;
	[SerializeField] UISprite sprite_Purchase;
	#endregion

	SurvivalRewardData data;
	Survival.VicRewardBase vicBase;

	bool isPurchase;

	public override void Init()
	{
		base.Init();
	}

	public void Apply(SurvivalRewardData RewardData, bool isPurch, bool type)
	{
		data = RewardData;

		isPurchase = isPurch;

		if (null != itemUI && data != null)
		{
		
			SetLabel();
			itemUI.SetToolTip(ItemToolTip.Inst);
			itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
			itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
			itemUI.Apply(new ItemUnit(data.itemUID, data.itemCount));

			// An itemUID of zero or less marks a row with no item and shows go_NonItemGroup
			// instead.
			UIUtil.SetActive(go_NonItemGroup, data.itemUID > 0 ? false : true);
			UIUtil.SetActive(go_ItemGroup, data.itemUID > 0 ? true : false);
		}

		// Runs even when data or itemUI is null, so the colors always follow the premium flag.
		SetPremiumColor(type);
	}

	public void SetAcuquire(bool isRecieved, bool isGet)
	{

		UIUtil.SetActive(go_Acqu, data.itemUID > 0 ? isGet : false);
		UIUtil.SetActive(sprite_Purchase, data.itemUID > 0 ? isRecieved : false);
		
	}

	public void SetPreAcuqire(int recvCount)
	{
	
			// Example: winCount 3 with recvCount 3 shows the acquired mark, while recvCount 2
			// hides it; rows without an item never show it.
			UIUtil.SetActive(go_Acqu, data.itemUID > 0 &&  data.winCount <= recvCount? true : false);
			UIUtil.SetActive(sprite_Purchase, data.itemUID > 0 ? isPurchase : false);

	}

	void SetPremiumColor(bool isPremium)
	{
		UIUtil.SetColor(sprite_Bar, isPremium ? ContentsColorTBL.GetColor(12) : ContentsColorTBL.GetColor(8));
		UIUtil.SetColor(label_Name, isPremium ? ContentsColorTBL.GetColor(12) : ContentsColorTBL.GetColor(10));
	}

	void SetLabel()
	{
		UIUtil.SetLabel(label_Win, Utility.GetStringFormat(917202, data.winCount));
		UIUtil.SetLabel(label_NonItem, 917205);
		UIUtil.SetLabel(label_Acqu, 917207);
	}
}
