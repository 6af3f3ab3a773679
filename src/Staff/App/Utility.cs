/*
 * Text helpers for staff cards: condition texts looked up in StaffKindDefineTBL by position and
 * kind, trigger and target labels, a name-year-position label and a short effect summary. Pitcher
 * and batter filters split player lists. Most helpers return an empty string or "-" when a table
 * row or an enum case is missing. GetShortEffectText asks Staff.Utility.GetEffectApplyCount for
 * the process and effect counts and shows their sum.
 */
using Manage.App;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Staff.App
{
	public static class Utility
	{
		public static string GetSkillAdjustPlayer(StaffBase sBase)
		{
			//< 직원의 카드 종류에 따라 보정조건 str 반환 (종류 - 보정종류 - 보정조건 str)
			StaffKindDefineData data = StaffKindDefineTBL.GetData(sBase.position, sBase.kind);
			// sBase must be non-null, since it is dereferenced before this check, which only
			// guards the table row.
			if (null != data)
			{
				switch (data.condition)
				{
					// Team and TeamNYear need a TeamGroupTBL row for sBase.teamNO and return empty
					// without one.
					case AbilityCondition.Team:
						TeamGroupData teamData = TeamGroupTBL.GetData(sBase.teamNO);
						if (null != teamData)
						{
							// Team, Year and Ignore all use the same 929620 format, filled with
							// the team name, the year or nothing.
							string text = Manage.Utility.GetString(929620);
							string teamName = Manage.Utility.GetString(teamData.teamNameFullNo);
							return string.Format(text, teamName);
						}
						return string.Empty;
					case AbilityCondition.Year:
						string yearText = Manage.Utility.GetString(929620);
						return string.Format(yearText, sBase.year);
					case AbilityCondition.TeamNYear:
						TeamGroupData teamYearData = TeamGroupTBL.GetData(sBase.teamNO);
						if (null != teamYearData)
						{
							string text = Manage.Utility.GetString(929618);
							string teamName = Manage.Utility.GetString(teamYearData.teamNameFullNo);
							// The 929618 format takes the year first and the team name second.
							return string.Format(text, sBase.year, teamName);
						}
						return string.Empty;

					case AbilityCondition.Ignore:
						return Manage.Utility.GetString(929620);
				}
			}
			return string.Empty;
		}
		public static string GetSkillAdjustPlayerDesc(int position, int kind)
		{
			//< 보정 조건에 대한 설명 (종류 - 보정종류 - 보정조건 설명)
			StaffKindDefineData data = StaffKindDefineTBL.GetData(position, kind);
			if (null != data)
			{
				switch (data.condition)
				{
					case AbilityCondition.TeamNYear:
						return Manage.Utility.GetString(929621);
					case AbilityCondition.Team:
						return Manage.Utility.GetString(929622);
					case AbilityCondition.Year:
						return Manage.Utility.GetString(929623);
					case AbilityCondition.Ignore:
						return Manage.Utility.GetString(929624);
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// 직원 카드의 효과 발동 여부 스트링을 반환
		/// </summary>
		public static string GetSkillApplyCase(StaffSkiilApplyCase type, int value)
		{
			switch (type)
			{
				case StaffSkiilApplyCase.Inning:
					return Manage.Utility.GetStringFormat(929639, value);
				case StaffSkiilApplyCase.Batting:
					return Manage.Utility.GetStringFormat(929640, value);
				case StaffSkiilApplyCase.Ball:
					return Manage.Utility.GetStringFormat(929681, value);
			}
			return "-";
		}
		/// <summary>
		/// 직원 카드의 효과가 발동되는 타입의 스트링
		/// </summary>
		public static string GetSkillPlayType(StaffSkillGameMode type)
		{
			switch (type)
			{
				case StaffSkillGameMode.None:
					return Manage.Utility.GetString(929683);
				case StaffSkillGameMode.Action:
					return Manage.Utility.GetString(929635);
				case StaffSkillGameMode.Simul:
					return Manage.Utility.GetString(929634);
			}
			return "-";
		}
		/// <summary>
		/// 직원 카드의 효과가 발동되는 대상(포지션별)의 스트링
		/// </summary>
		public static string GetSkillPlayerType(StaffSkillPlayerPos type)
		{
			switch (type)
			{
				case StaffSkillPlayerPos.Pitcher:
					return Manage.Utility.GetString(929636);
				case StaffSkillPlayerPos.Batter:
					return Manage.Utility.GetString(929637);
				case StaffSkillPlayerPos.All:
					return Manage.Utility.GetString(929638);
			}
			return "-";
		}
		public static string GetStaffNameYearType(StaffBase staff)
		{
			// Example: name N with year 0 gives "N " followed by the position text, because the
			// year part is skipped unless the year is positive.
			System.Text.StringBuilder staffName = new System.Text.StringBuilder();
			if (null != staff)
			{
				staffName.Append(staff.name);
				staffName.Append(" ");
				if (0 < staff.year)
				{
					staffName.Append(StaffCard.Utility.GetYear(staff.year));
					staffName.Append(" ");
				}
				staffName.Append(StaffCard.Utility.GetPosition(staff.position));
			}
			// A null staff leaves the builder empty and yields string.Empty.
			return (0 < staffName.Length) ? staffName.ToString() : string.Empty;
		}
		//< 이펙트 텍스트 정보
		public static string GetShortEffectText(StaffBase staff, int rosterNum)
		{
			// staff must be non-null. Manager, Pitcher and Batter share one layout of year, short
			// team name, label and count, while Head shows its enchant deck's effect range
			// instead.
			switch (staff.enum_position)
			{
				case StaffPosition.Manager:
				case StaffPosition.Pitcher:
				case StaffPosition.Batter:
					{
						string year = Manage.Utility.GetPlayerSubYear(staff.data.year);
						// The team name is always requested in its short Korean form.
						string team = Manage.Utility.GetTeamName((byte)staff.teamNO, UnitEnum.Language.Korean, UnitEnum.Length.Short);
						string txtShort = Manage.Utility.GetString(925301);
						int nEffectCount = 0;
						int nProcCount = 0;
						// Both counts are filled by ref and only their sum is shown, e.g. 2
						// process plus 3 effect gives 5.
						Staff.Utility.GetEffectApplyCount(staff, rosterNum, ref nProcCount, ref nEffectCount);
						string txt = string.Format(Manage.Utility.GetString(925302), (nEffectCount + nProcCount));
						return string.Format("{0} {1} {2} {3}", year, team, txtShort, txt);
					}
				case StaffPosition.Head:
					{
						string text = string.Format(Manage.Utility.GetString(925291), staff.enchantDeck.minEffectRange, staff.enchantDeck.maxEffectRange);
						string txtShort = Manage.Utility.GetString(925301);
						int nEffectCount = 0;
						int nProcCount = 0;
						Staff.Utility.GetEffectApplyCount(staff, rosterNum, ref nProcCount, ref nEffectCount);
						string txt = string.Format(Manage.Utility.GetString(925302), (nEffectCount + nProcCount));
						return string.Format("{0} {1} {2}", text, txtShort, txt);
					}
				default:
					return string.Empty;
			}
		}

		public static string GetKindText(int kind)
		{
			StaffDefineKindData data = StaffDefineKindTBL.GetData(kind);
			return (null != data) ? Manage.Utility.GetString(data.nameID) : string.Empty;
		}

		/// <summary>
		/// PosType 별 인원을 빼낸다
		/// </summary>
		public static List<PlayerBase> GetPosBatter(List<PlayerBase> lst)
		{
			// Both filters keep the input order and return a new list; lst must be non-null.
			List<PlayerBase> resLst = new List<PlayerBase>();
			for (int i = 0; i < lst.Count; i++)
				if (false == lst[i].isPitcher) resLst.Add(lst[i]);
			return resLst;
		}

		public static List<PlayerBase> GetPosPitcher(List<PlayerBase> lst)
		{
			List<PlayerBase> resLst = new List<PlayerBase>();
			for (int i = 0; i < lst.Count; i++)
				if (lst[i].isPitcher) resLst.Add(lst[i]);
			return resLst;
		}
	}
}
