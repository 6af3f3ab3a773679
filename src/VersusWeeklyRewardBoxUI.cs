using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Box of the weekly versus reward of a mode: the ended week, its rank, rank points and matches
/// played, and a line per reward it paid (the reward's rank kind, the item and its count).
/// </summary>
public class VersusWeeklyRewardBoxUI : UIBase
{
	[SerializeField] UILabel label_Title = null;
	[SerializeField] UILabel label_Rank = null;
	[SerializeField] UILabel label_Point = null;
	[SerializeField] UILabel label_PlayCount = null;
	[SerializeField] UILabel label_Reward = null;

	public VersusInfo vsInfo { get; private set; }

	public static VersusWeeklyRewardBoxUI Open(VersusInfo info)
	{
		VersusWeeklyRewardBoxUI ui = MainUI.ActiveUI<VersusWeeklyRewardBoxUI>(UI.VersusWeeklyRewardBox, new UIResc("Versus/VersusWeeklyRewardBoxUI"));
		if (ui != null) ui.Apply(info);
		return ui;
	}

	public void Apply(VersusInfo info)
	{
		vsInfo = info;
		if (info == null) return;
		// the ended week's standing as E_VERSUS_WEEKLY_REWARD told it; last week's rank where none came yet
		Versus.ResultInfo result = info.resultInfo;
		int rank = result != null ? result.rank_Point : info.rateInfo.prevRankUser;
		UIUtil.SetLabel(label_Rank, rank > 0 ? Manage.Utility.GetStringFormat(900414, rank) : "-");
		UIUtil.SetLabel(label_Title, result != null ? Manage.Utility.GetStringFormat(914033, result.seasonNo) : string.Empty);
		UIUtil.SetLabel(label_Point, result != null ? Manage.Utility.GetString(913013) + " " + Manage.Utility.GetMoneyText(result.rankPoint) : string.Empty);
		VersusDefineData define = VersusDefineTBL.GetData();
		UIUtil.SetLabel(label_PlayCount, result != null && define != null ? Manage.Utility.GetStringFormat(913064, result.playCount, define.playCountForDefaultReward) : string.Empty);
		List<string> lines = new List<string>();
		if (info.rewardInfo != null)
		{
			foreach (Versus.RewardInfo.RewardItemEx o in info.rewardInfo.rewardItems)
			{
				Versus.eRankKind kind = Versus.RewardInfo.GetRankKind(o.type);
				string title = kind < Versus.eRankKind.Max ? Manage.Utility.GetString(912260 + (int)kind) : string.Empty;
				lines.Add(title + ": " + Manage.Utility.GetItemName(o.item.itemID) + " " + Manage.Utility.GetMoneyText(o.item.itemCount));
			}
		}
		UIUtil.SetLabel(label_Reward, string.Join("\n", lines));
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<VersusWeeklyRewardBoxUI>(UI.VersusWeeklyRewardBox);
	}
}
