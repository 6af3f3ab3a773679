/*
 * Renders one reward row: a type label, background colors chosen by reward type, and the item icon
 * and name. Init must run before Apply because it sets up itemUnitUx; RouletteRewardListUI.AddItem
 * calls them in that order. A null entry hides the row.
 */
using UnityEngine;
using Unit;
using Roulette.App;
using Roulette;

public class RouletteRewardListItemUI : UIBase 
{
	[SerializeField] UISprite sprite_Bg_Type;
	[SerializeField] UISprite sprite_Bg;
	[SerializeField] UILabel label_Type;
	[SerializeField] UILabel label_ItemName;
	[SerializeField] ItemUnitUX itemUnitUx;

	public override void Init()
	{
		base.Init();
		itemUnitUx.Init(new UIResc(AppResc.uiItemUnit42RS), Singleton<ItemToolTip>.Inst);
	}

	public void Apply(LuckyBallListData data)
	{
		if(null != data)
		{
			SetType(data);
			SetColor(data);
			SetItem(data);
		}
		else
		{
			SetActive(false);
		}
	}

	void SetColor(LuckyBallListData data)
	{
		// Types not listed leave the colors as they were, which on a reused pooled row may be a
		// previous row's colors.
		switch(data.type)
		{
		case RewardType.Hit_1:
		case RewardType.Hit_2:
		case RewardType.Hit_3:
			UIUtil.SetColor(sprite_Bg, ContentsColorTBL.GetColor(UIContentsColor.Red_B));
			UIUtil.SetColor(sprite_Bg_Type, ContentsColorTBL.GetColor(UIContentsColor.Red_D));
			UIUtil.SetColor(label_Type, ContentsColorTBL.GetColor(UIContentsColor.White_NB));
			break;
		case RewardType.Homerun:
			UIUtil.SetColor(sprite_Bg, ContentsColorTBL.GetColor(UIContentsColor.Orange_A));
			UIUtil.SetColor(sprite_Bg_Type, ContentsColorTBL.GetColor(UIContentsColor.Orange_D));
			UIUtil.SetColor(label_Type, ContentsColorTBL.GetColor(UIContentsColor.Red_D));
			break;
		case RewardType.CyclingHit:
			// CyclingHit uses a literal RGB background instead of a table color.
			UIUtil.SetColor(sprite_Bg, new UIColor(219, 245, 134));
			UIUtil.SetColor(sprite_Bg_Type, ContentsColorTBL.GetColor(UIContentsColor.Skyblue_A));
			UIUtil.SetColor(label_Type, ContentsColorTBL.GetColor(UIContentsColor.Blue_C));
			break;
		}
	}

	void SetType(LuckyBallListData data)
	{
		UIUtil.SetLabel(label_Type, data.typeID);
	}

	void SetItem(LuckyBallListData data)
	{
		ItemUnit unit = new ItemUnit(data.itemID, data.itemCount);
		itemUnitUx.Apply(unit);

		// The icon is applied for every type; only the name text differs, and CyclingHit shows the
		// fixed string 936159 instead of the item's name.
		switch(data.type)
		{
		case RewardType.Hit_1:
		case RewardType.Hit_2:
		case RewardType.Hit_3:
		case RewardType.Homerun:
			string strItemName = Manage.Utility.GetItemName(data.itemID, data.itemCount);
			UIUtil.SetLabel(label_ItemName, strItemName);
			break;
		case RewardType.CyclingHit:
			UIUtil.SetLabel(label_ItemName, 936159);
			break;
		}
	}
}
