/*
 * Shows a reward item and a win, draw and lose record after a game. Each Apply call rewrites the
 * two title labels, the item icon, the item name taken from the reward's pickItem, and the record
 * line.
 */
using UnityEngine;

public class MatchResultSurvivalUI : UIBase
{
	enum StringUIS_Index
	{
		TITLE_REWARD = 0,
		TITLE_RECORD = 1,
	}

	// 인기 투표 결과
	[SerializeField]
	Unit.StringUIs				stringUIs = null;
	[SerializeField]
	UITexture					texture;
	[SerializeField]
	private UILabel				label_ItemName;		// 아이템 이름
	[SerializeField]
	private UILabel				label_Record;		// 경기 결과


	public void Apply(VersusInfo vsInfo, Match.GameReward reward)
	{
		// 스테틱 UI
		SetStaticUIs();

		// 아이템
		SetItemUI(reward);
		
		// 전적
		SetRecordUI(vsInfo);
	}


	// 스테틱 UI
	private void SetStaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, (int)StringUIS_Index.TITLE_REWARD, 917053);
		Unit.StringUIs.SetLabel(stringUIs, (int)StringUIS_Index.TITLE_RECORD, 917054);
	}


	// 아이템
	private void SetItemUI(Match.GameReward reward)
	{
		// 아이템 관련
		ItemUnit _item = reward.pickItem;

		UIUtil.SetTexture(texture, Manage.Utility.GetItemIcon(_item.itemID));
		UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(_item.itemID, _item.itemCount, true));
	}


	// 전적
	private void SetRecordUI(VersusInfo vsInfo)
	{
		// Win, draw and lose counts are passed to format 917052 as its three arguments, in that
		// order.
		UIUtil.SetLabel(label_Record, Manage.Utility.GetStringFormat(917052, (vsInfo.winCount), vsInfo.drawCount, vsInfo.loseCount));
	}
}
