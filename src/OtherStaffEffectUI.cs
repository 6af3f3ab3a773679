using UnityEngine;

/// <summary>How many batters and pitchers of a roster lineup a staff card affects.</summary>
public class OtherStaffEffectUI : UIBase
{
	public UILabel label_Batter = null;
	public UILabel label_Pitcher = null;

	public void Apply(StaffBase staff) { Apply(staff, Roster.defRosterNo); }

	public void Apply(StaffBase staff, int rosterNo)
	{
		int batter = 0, pitcher = 0;
		if (null != staff) Staff.Utility.GetEffectApplyCount(staff, rosterNo, ref batter, ref pitcher);
		UIUtil.SetLabel(label_Batter, batter.ToString());
		UIUtil.SetLabel(label_Pitcher, pitcher.ToString());
	}
}
