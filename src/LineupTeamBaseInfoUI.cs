/*
 * Shows a lineup's total overall on a progress bar and its price as money text. The roster-number
 * and Roster overloads only compute those two values and then pass them to Apply(overall, price).
 */
using UnityEngine;

public class LineupTeamBaseInfoUI : UIBase
{
	[SerializeField] private UILabel						label_Title;
	[SerializeField] private OverallRoundProgressBarUI		unit_OvrProgressBar;
	[SerializeField] private UILabel						label_PriceName;
	[SerializeField] private UILabel						label_PriceValue;

	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(label_Title, 900801);
		UIUtil.SetLabel(label_PriceName, 900802);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(int rosterNo)
	{
		int ovr = Manage.Utility.GetLineupTotalOverall(rosterNo);
		long price = Manage.Utility.GetRosterPrice(rosterNo);
		Apply(ovr, price);
	}

	public void Apply(Roster roster)
	{
		int ovr = Manage.Utility.GetLineupTotalOverall(roster.GetLineupPlayers());
		Apply(ovr, roster.rosterPrice);
	}

	public void Apply(int overall, long price)
	{
		// The price label still updates when the progress bar is unassigned.
		if(null != unit_OvrProgressBar) {
			unit_OvrProgressBar.SetOverall(overall);
		}
		UIUtil.SetLabel(label_PriceValue, Manage.Utility.GetMoneyText(price, false));
	}
}
