using UnityEngine;

/// <summary>
/// Box of the weekly versus reward of a mode: the rank of last week and what it gave.
/// </summary>
public class VersusWeeklyRewardBoxUI : UIBase
{
	[SerializeField] UILabel label_Rank = null;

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
		if (info != null) UIUtil.SetLabel(label_Rank, info.rateInfo.prevRankUser.ToString());
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<VersusWeeklyRewardBoxUI>(UI.VersusWeeklyRewardBox);
	}
}
