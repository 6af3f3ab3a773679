/*
 * Lists each staff slot's effect for a lineup. The outer Apply gives every configured StaffUnitUI
 * the roster entry indexed by its serialized StaffPosition. Each unit then writes its position
 * label, plus either placeholder texts for an empty slot or an effect description and value built
 * from the staff's kind data and stats.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class LineupStaffEffectInfoUI : UIBase
{
	[System.Serializable]
	public class StaffUnitUI
	{
		[SerializeField] private StaffPosition			position;
		[SerializeField] private UILabel				label_Position;
		[SerializeField] private UILabel				label_EffectInfo;
		[SerializeField] private UILabel				label_EffectValue;

		public StaffPosition staff_position	{ get { return position; } }

		public void Apply(StaffBase staff, List<PlayerBase> lineup)
		{
			UIUtil.SetLabel(label_Position, StaffCard.Utility.GetPosition((int)position), CustomColor.Color_08);
			if (null == staff) {
				UIUtil.SetLabel(label_EffectInfo, 900806, CustomColor.Color_12);
				UIUtil.SetLabel(label_EffectValue, 900807, CustomColor.Color_11);
			}
			else {
				UIUtil.SetLabel(label_EffectInfo, GetStaffEffectInfo(staff, lineup), CustomColor.Color_07);
				UIUtil.SetLabel(label_EffectValue, GetStaffEffectValue(staff), CustomColor.Color_19);
			}
		}

		/// <summary>
		/// Builds up to three space-separated parts: a condition text with the year and short team
		/// name, the head staff's effect range, and the count of lineup players the effect applies
		/// to. Returns null when no kind data is found.
		/// </summary>
		private string GetStaffEffectInfo(StaffBase staff, List<PlayerBase> lineup)
		{
			StringBuilder strb = new StringBuilder();
			StaffKindDefineData kindData = StaffKindDefineTBL.GetData(staff.position, staff.kind);
			if (null != kindData) {
				int stringId = 0;
				switch (kindData.condition) {
					case AbilityCondition.TeamNYear:
						stringId = 900808;
						break;
					case AbilityCondition.Team:
						stringId = 900809;
						break;
					case AbilityCondition.Year:
						stringId = 900810;
						break;
					// With Ignore, or any condition not listed, stringId stays 0 and the condition
					// part is skipped.
					case AbilityCondition.Ignore:
						stringId = 0;
						break;
				}
				if (0 < stringId) {
					strb.Append(Manage.Utility.GetStringFormat(stringId, StaffCard.Utility.GetYear(staff), Manage.Utility.GetTeamName((byte)staff.teamNO, UnitEnum.Language.Korean, UnitEnum.Length.Short)));
					if (0 < strb.Length) {
						strb.Append(" ");
					}
				}
				if (staff.enum_position == StaffPosition.Head) {
					strb.Append(Manage.Utility.GetStringFormat(900811, staff.enchantDeck.minEffectRange, staff.enchantDeck.maxEffectRange));
					if (0 < strb.Length) {
						strb.Append(" ");
					}
				}
				int applyCount = 0;
				int applyPitcher = 0;
				int applyBatter = 0;
				Staff.Utility.GetEffectApplyCount(staff, lineup, ref applyBatter, ref applyPitcher);
				// Manager and head staff count both pitchers and batters; pitcher and batter staff
				// count only their own side, and any other position counts 0.
				switch(staff.enum_position) {
				case StaffPosition.Manager:
					applyCount = applyPitcher + applyBatter;
					break;
				case StaffPosition.Head:
					applyCount = applyPitcher + applyBatter;
					break;
				case StaffPosition.Pitcher:
					applyCount = applyPitcher;
					break;
				case StaffPosition.Batter:
					applyCount = applyBatter;
					break;
				}
				strb.Append(Manage.Utility.GetStringFormat(900812, applyCount));
			}
			return strb.Length <= 0 ? null : strb.ToString();
		}

		/// <summary>
		/// Returns null for any position other than the four listed.
		/// </summary>
		private string GetStaffEffectValue(StaffBase staff)
		{
			string effect = null;
			switch (staff.enum_position) {
				case StaffPosition.Manager:
					effect = Manage.Utility.GetStringFormat(900813, staff.totalStat);
					break;
				case StaffPosition.Pitcher:
					effect = Manage.Utility.GetStringFormat(900814, staff.pitcherStat);
					break;
				case StaffPosition.Batter:
					effect = Manage.Utility.GetStringFormat(900815, staff.batterStat);
					break;
				case StaffPosition.Head:
					effect = Manage.Utility.GetStringFormat(900816, staff.enchantDeck.value);
					break;
			}
			return effect;
		}
	}

	[SerializeField] private UILabel				label_Title;
	[SerializeField] private StaffUnitUI[]			unit_staffEffect = new StaffUnitUI[4];



	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(label_Title, 900805);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(StaffRoster roster, List<PlayerBase> lineup)
	{
		// Null entries in the array are skipped, so fewer than four slots may be filled.
		foreach(var unit in unit_staffEffect) {
			if(null != unit) {
				unit.Apply(roster[(int)unit.staff_position], lineup);
			}
		}
	}
}
