/*
 * Fills the weekly rank reward box: the week from the homerun manager's base info, and one line
 * per row of the weekly reward table giving its rank range, gold and up to two items.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// The rank reward tiers of the homerun mode: the week, and a line for each row of
/// HomerunWeeklyResultRewardTBL, its ranks and its rewards (gold, then the items).
/// </summary>
public class HomerunRankRewardListUI : MonoBehaviour
{
	[SerializeField] UILabel label_Week = null;
	[SerializeField] UILabel label_Rewards = null;

	public void Init() { }
	public void Reset()
	{
		UIUtil.SetLabel(label_Week, string.Empty);
		UIUtil.SetLabel(label_Rewards, string.Empty);
	}

	public void Apply(HomerunManager mgr)
	{
		Homerun.BaseInfo info = mgr.GetBaseInfo();
		UIUtil.SetLabel(label_Week, (info != null) ? Manage.Utility.GetStringFormat(EString.ui_fun_158, info.weeklyIndex) : string.Empty);
		StringBuilder lines = new StringBuilder();
		foreach (HomerunWeeklyResultRewardData row in HomerunWeeklyResultRewardTBL.GetRewardItemDataList())
		{
			if (lines.Length > 0) lines.Append('\n');
			// A row with equal bounds, say 3 and 3, uses the single-rank text; bounds 4 and 10 use
			// the range text with both.
			lines.Append(row.rankingMIN == row.rankingMAX ? Manage.Utility.GetStringFormat(900414, row.rankingMIN) : Manage.Utility.GetStringFormat(917105, row.rankingMIN, row.rankingMAX));
			lines.Append("  ").Append(Manage.Utility.GetStringFormat(901062, Manage.Utility.GetMoneyText(row.rewardMoney)));
			// Each item is appended only when its ID and count are both positive, so a row may
			// list gold alone.
			if (0 < row.rewardItem && 0 < row.rewardItem_Value) lines.Append(", ").Append(Manage.Utility.GetItemName(row.rewardItem)).Append(" x").Append(Manage.Utility.GetMoneyText(row.rewardItem_Value));
			if (0 < row.rewardItem2 && 0 < row.rewardItem2_Value) lines.Append(", ").Append(Manage.Utility.GetItemName(row.rewardItem2)).Append(" x").Append(Manage.Utility.GetMoneyText(row.rewardItem2_Value));
		}
		UIUtil.SetLabel(label_Rewards, lines.ToString());
	}
}
