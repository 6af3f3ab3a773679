/*
 * Static helpers for staff cards: comparers and filters for list screens, transcend eligibility
 * checks, rules for which roster players a staff affects, writing staff stats into players'
 * StatUnit, and table lookups for skills, upgrades and training costs. The stat path funnels every
 * Apply/Append overload down to the single staff-player-StatUnit overload. That overload gates
 * Head staff by the player's enchant range and every other position by IsSatisfyStaffType, then
 * touches 14 stat slots. Most helpers read only static tables or StaffManager and CardManager
 * singletons and hold no state of their own.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Staff
{
    public static class Utility
    {
	    #region Filtering & Sorting
	    /// <summary>
	    /// FilterType.None passes every staff; the other listed types keep staff whose
	    /// enum_position matches; any unlisted FilterType leaves bRet false, so it filters
	    /// everything out.
	    /// </summary>
	    public static bool Filtering(FilterType type, StaffBase staffBase)
	    {
		    bool bRet = false;
		    switch( type )
		    {
			    case FilterType.None:		bRet = true; break;
			    case FilterType.Manager:	bRet = staffBase.enum_position == StaffPosition.Manager; break;
			    case FilterType.Pitcher:	bRet = staffBase.enum_position == StaffPosition.Pitcher; break;
			    case FilterType.Batter:		bRet = staffBase.enum_position == StaffPosition.Batter; break;
			    case FilterType.Head:		bRet = staffBase.enum_position == StaffPosition.Head; break;
		    }
		    return bRet;
	    }

	    /// <summary>
	    /// With isEquip set, equipped staff come first regardless of type: if only rsb is equipped
	    /// it returns 1 so rsb sorts ahead, otherwise -1. Grade means total stat descending with
	    /// tie-breaks, NewCoach means uniqueID descending, OldCoach ascending; any other SortType
	    /// returns 0, leaving order to the sort algorithm.
	    /// </summary>
	    public static int Sorting(SortType type, StaffBase lsb, StaffBase rsb, bool isEquip = true)
	    {
		    if( isEquip && lsb.isEquip != rsb.isEquip )
		    {
			    return rsb.isEquip ? 1 : -1;
		    }

		    switch( type )
		    {
			    case SortType.Grade:		return CompareByStaffTotalStat(lsb, rsb);
			    case SortType.NewCoach:		return CompareByUniqueIDDESC(lsb, rsb);
			    case SortType.OldCoach:		return CompareByUniqueID(lsb, rsb);
		    }
		    return 0;
	    }

	    /// <summary>
	    /// Plain ascending comparers return 1, -1 or 0 on one field each; the DESC variants below
	    /// swap the signs to put larger values first.
	    /// </summary>
	    public static int CompareByStaffPosition(StaffBase left, StaffBase right)
	    {
		    if( left.data.position > right.data.position ) return 1;
		    if( left.data.position < right.data.position ) return -1;
		    return 0;
	    }

	    public static int CompareByStaffTeam(StaffBase left, StaffBase right)
	    {
		    if( left.data.teamNO > right.data.teamNO ) return 1;
		    if( left.data.teamNO < right.data.teamNO ) return -1;
		    return 0;
	    }

	    public static int CompareByStaffYear(StaffBase left, StaffBase right)
	    {
		    if( left.data.year > right.data.year ) return 1;
		    if( left.data.year < right.data.year ) return -1;
		    return 0;
	    }

	    public static int CompareByStaffKind(StaffBase left, StaffBase right)
	    {
		    if( left.data.kind > right.data.kind ) return 1;
		    if( left.data.kind < right.data.kind ) return -1;
		    return 0;
	    }

	    public static int CompareByStaffKindDESC(StaffBase left, StaffBase right)
	    {
		    if( left.data.kind < right.data.kind ) return 1;
		    if( left.data.kind > right.data.kind ) return -1;
		    return 0;
	    }

	    public static int CompareByStaffName(StaffBase left, StaffBase right)
	    {
		    // String.Compare is culture-sensitive and treats a null name as smaller than any
		    // string, so nameless staff sort first.
		    return String.Compare(left.data.name, right.data.name);
	    }

	    public static int CompareByStaffEnchant(StaffBase left, StaffBase right)
	    {
		    if( left.grade > right.grade ) return 1;
		    if( left.grade < right.grade ) return -1;
		    return 0;
	    }

	    public static int CompareByStaffEnchantDESC(StaffBase left, StaffBase right)
	    {
		    if( left.grade < right.grade ) return 1;
		    if( left.grade > right.grade ) return -1;
		    return 0;
	    }

	    public static int CompareByStaffExp(StaffBase left, StaffBase right)
	    {
		    if( left.exp.expRate > right.exp.expRate ) return 1;
		    if( left.exp.expRate < right.exp.expRate ) return -1;
		    return 0;
	    }

	    /// <summary>
	    /// Unequipped staff sort before equipped ones here, the reverse of the equip-first rule in
	    /// Sorting.
	    /// </summary>
	    public static int CompareByStaffEquip(StaffBase left, StaffBase right)
	    {
		    if( left.isEquip == right.isEquip ) return 0;
		    return left.isEquip ? 1 : -1;
	    }

	    /// <summary>
	    /// Staff with an enchant deck (UID above 0) sort after staff without one; two decked staff
	    /// compare by deck value, then min range, then max range, while two undecked staff compare
	    /// by totalStat, all ascending.
	    /// </summary>
	    public static int CompareByStaffStat(StaffBase left, StaffBase right)
	    {
		    if( (0 < left.enchantDeck.UID) != (0 < right.enchantDeck.UID) )
		    {
			    return 0 < left.enchantDeck.UID ? 1 : -1;
		    }
		    else if( 0 < left.enchantDeck.UID )
		    {
			    if(left.enchantDeck.value > right.enchantDeck.value )		return 1;
			    if(left.enchantDeck.value < right.enchantDeck.value )		return -1;

			    if(left.enchantDeck.minEffectRange > right.enchantDeck.minEffectRange ) return 1;
			    if(left.enchantDeck.minEffectRange < right.enchantDeck.minEffectRange ) return -1;

			    if(left.enchantDeck.maxEffectRange > right.enchantDeck.maxEffectRange ) return 1;
			    if(left.enchantDeck.maxEffectRange < right.enchantDeck.maxEffectRange ) return -1;
		    }
		    else
		    {
			    if( left.totalStat > right.totalStat ) return 1;
			    if( left.totalStat < right.totalStat ) return -1;
		    }
		    return 0;
	    }

	    /// <summary>
	    /// Staff with a skill sort after those without; when both match on isSkill the skill order
	    /// breaks the tie.
	    /// </summary>
	    public static int CompareByStaffSkill(StaffBase left, StaffBase right)
	    {
		    if( left.isSkill != right.isSkill ) return left.isSkill ? 1 : -1;

            if( left.skill.order > right.skill.order ) return 1;
            if( left.skill.order < right.skill.order ) return -1;
            return 0;
	    }

	    public static int CompareByStaffSkillPoint(StaffBase left, StaffBase right)
	    {
		    if( left.isSkill != right.isSkill ) return left.isSkill ? 1 : -1;

		    if( left.skillPoint > right.skillPoint ) return 1;
		    if( left.skillPoint < right.skillPoint ) return -1;
		    return 0;
	    }

	    /// <summary>
	    /// Descending on bLock: the larger bLock value sorts first.
	    /// </summary>
	    public static int CompareByStaffLock(StaffBase left, StaffBase right)
	    {
		    if( left.bLock < right.bLock ) return 1;
		    if( left.bLock > right.bLock ) return -1;
		    return 0;
	    }

	    public static int CompareByStaffID(StaffBase left, StaffBase right)
	    {
		    if( left.data.staffID > right.data.staffID ) return 1;
		    if( left.data.staffID < right.data.staffID ) return -1;
		    return 0;
	    }

	    public static int CompareByTotalStat(StaffBase left, StaffBase right)
	    {
		    if( left.totalStat > right.totalStat ) return 1;
		    if( left.totalStat < right.totalStat ) return -1;
		    return 0;
	    }

	    public static int CompareByUniqueID(StaffBase left, StaffBase right)
	    {
		    if( left.uniqueID > right.uniqueID ) return 1;
		    if( left.uniqueID < right.uniqueID ) return -1;
		    return 0;
	    }

	    public static int CompareByUniqueIDDESC(StaffBase left, StaffBase right)
	    {
		    if( left.uniqueID < right.uniqueID ) return 1;
		    if( left.uniqueID > right.uniqueID ) return -1;
		    return 0;
	    }

	    /// <summary>
	    /// Three-level tie-break: higher kind first, then higher grade, then lower position.
	    /// Example: equal kinds and grades 5 and 3 give -1, so the grade-5 staff comes first.
	    /// </summary>
	    public static int CompareByStaffGrade(StaffBase left, StaffBase right)
	    {
		    int result = 0;
		    result = CompareByStaffKindDESC(left, right);
		    if (result == 0)
		    {
			    result = CompareByStaffEnchantDESC(left, right);
		    }
		    if (result == 0)
		    {
			    result = CompareByStaffPosition(left, right);
		    }

		    return result;
	    }

	    /// <summary>
	    /// Higher totalStat first; on equal totals CompareByStaffGrade decides. Example: both at
	    /// 500 with kinds 3 and 2, kind-descending returns -1, so the kind-3 staff leads.
	    /// </summary>
	    public static int CompareByStaffTotalStat(StaffBase left, StaffBase right)
	    {
		    int left_stat  = left.totalStat;
		    int right_stat = right.totalStat;
		    if (left_stat < right_stat) return 1;
		    if (left_stat > right_stat) return -1;
		    return CompareByStaffGrade(left, right);
	    }
	    #endregion

	    #region Deck
	    /// <summary>
	    /// These filters build a fresh list and never change the input; a null input yields an
	    /// empty list rather than null.
	    /// </summary>
	    public static List<StaffBase> GetStaffsFilter2Year(List<StaffBase> staffs, int year)
	    {
		    List<StaffBase> sblist = new List<StaffBase>();
		    if( staffs != null )
		    {
			    foreach( StaffBase sb in staffs )
			    {
				    if (sb.data.year == year)
				    {
					    sblist.Add(sb);
				    }
			    }
		    }

		    return sblist;
	    }

	    public static List<StaffBase> GetStaffsFilter2Team(List<StaffBase> staffs, int team)
	    {
		    List<StaffBase> sblist = new List<StaffBase>();
		    if( staffs != null )
		    {
			    foreach( StaffBase sb in staffs )
			    {
				    // Team matching uses data.teamID here, not the teamNO field used by the team
				    // comparer.
				    if (sb.data.teamID == team)
				    {
					    sblist.Add(sb);
				    }
			    }
		    }

		    return sblist;
	    }

	    public static List<StaffBase> GetStaffsFilter2Position(List<StaffBase> staffs, StaffPosition position)
	    {
		    List<StaffBase> sblist = new List<StaffBase>();
		    if( staffs != null )
		    {
			    foreach( StaffBase sb in staffs )
			    {
				    if (sb.enum_position == position)
				    {
					    sblist.Add(sb);
				    }
			    }
		    }

		    return sblist;
	    }

	    /// <summary>
	    /// Sorts in place in ascending order, then reverses for descending; List.Sort is not
	    /// stable, so equal items may come out in any order. An unhandled sort type returns before
	    /// the reverse, leaving the list untouched.
	    /// </summary>
	    public static void StaffListSort(List<StaffBase> lst, StaffSortType type, bool isReverse)
	    {
		    if (lst == null) return;

		    switch(type)
		    {
			    case StaffSortType.Type:	lst.Sort(CompareByStaffPosition); break;
			    case StaffSortType.Team:	lst.Sort(CompareByStaffTeam); break;
			    case StaffSortType.Year:	lst.Sort(CompareByStaffYear); break;
			    case StaffSortType.Kind:	lst.Sort(CompareByStaffKind); break;
			    case StaffSortType.Name:	lst.Sort(CompareByStaffName); break;
			    // The Grade option orders by the staff's own grade through the enchant comparer.
			    case StaffSortType.Grade:	lst.Sort(CompareByStaffEnchant); break;
			    case StaffSortType.EXP:		lst.Sort(CompareByStaffExp); break;
			    default:
				    return;
		    }

		    if(isReverse)
		    {
			    lst.Reverse();
		    }
	    }
	    #endregion

	    #region Upgrade
	    public static List<StaffBase> GetUpgradeTargetList()
	    {
		    return StaffManager.Inst.GetUpgradeStaffs();
	    }
	    #endregion

	    #region Transcent
	    /// <summary>
	    /// Walks every owned staff and keeps the ones that pass IsValidTranscentTarget.
	    /// </summary>
	    public static List<StaffBase> GetTranscentTargetList()
	    {
		    List<StaffBase> ret = new List<StaffBase>();
		    List<StaffBase> all = StaffManager.Inst.GetStaffs();
		    for( int i = 0; i < all.Count; ++i )
		    {
			    if( IsValidTranscentTarget(all[i]) )
			    {
				    ret.Add(all[i]);
			    }
		    }
		    return ret;
	    }

	    /// <summary>
	    /// A target needs a kind whose definition allows transcending, a grade exactly equal to the
	    /// table's enable grade for that position and kind, full experience, and must not be a
	    /// rental.
	    /// </summary>
	    public static bool IsValidTranscentTarget(StaffBase staff)
	    {
			StaffKindDefineData definedata = StaffKindDefineTBL.GetData(staff.position, staff.kind);
			int grade = StaffTranscentTBL.GetTranscentEnableGrade(staff.position, staff.kind);
			if (definedata.isTranscent && 
				grade == staff.grade && 
                staff.isMaxExp &&
                !staff.isRental)
		    {
			    return true;
		    }
			else
			{
			    return false;
			}
	    }

	    /// <summary>
	    /// The material must be a different card with the same position and kind as the target, sit
	    /// at the grade the target's transcend row requires, have full experience, be free of
	    /// equip, lock, rental and training, and its kind must be flagged as transcend material; a
	    /// null target or material gives false.
	    /// </summary>
	    public static bool IsValidTranscentMaterial(StaffBase target, StaffBase material)
	    {
		    if( target != null && material != null )
		    {
			    StaffTranscentData transdata = StaffTranscentTBL.GetData(target.position, target.kind);
			    StaffKindDefineData defineData = StaffKindDefineTBL.GetData(material.position, material.kind);

			    if( target.uniqueID != material.uniqueID && // 동일 개체 체크
				    target.position == material.position && // 방출 타입 체크
				    target.kind == material.kind && // 종류 체크
				    transdata.mtrlGrade == material.grade && // 등급 체크
					material.isMaxExp && // EXP 최대치 체크
					!material.isEquip && // 장착 체크
				    !material.isLock && // 잠금 체크
				    !material.isRental && // 대여(악용?) 체크
				    !material.isTraining &&
				    defineData.isTranscentMtrl ) // 방출 재료 체크
			    {
				    return true;
			    }
		    }
		    return false;
	    }
	    #endregion

	    #region Roster
	    /// <summary>
	    /// Counts how many roster players the staff's bonus reaches, split into pitchers and
	    /// batters. The counters are zeroed before the null check, so callers see 0 and 0 even on a
	    /// false return. Head staff qualify players by enchant range; Manager, Pitcher and Batter
	    /// staff qualify them by type; any other position counts no one.
	    /// </summary>
	    public static bool GetEffectApplyCount(StaffBase staff, List<PlayerBase> players, ref int batter, ref int pitcher)
	    {
		    batter = 0;
		    pitcher = 0;

		    if( staff == null || players == null )
		    {
			    return false;
		    }

		    foreach( PlayerBase player in players )
		    {
			    switch( staff.enum_position )
			    {
				    case StaffPosition.Manager:
				    case StaffPosition.Pitcher:
				    case StaffPosition.Batter:
					    if (IsSatisfyStaffType(staff, player))
					    {
						    if (player.isPitcher) { pitcher++; }
						    else { batter++; }
					    }
					    break;
				    
				    case StaffPosition.Head:
					    if (IsSatisfyStaffEnchant(staff, player))
					    {
						    if (player.isPitcher) { pitcher++; }
						    else { batter++; }
					    }
					    break;
			    }
		    }
		    return true;
	    }

	    /// <summary>
	    /// On a null staff this returns before the other overload zeroes the counters, so batter
	    /// and pitcher keep whatever values the caller passed in.
	    /// </summary>
	    public static bool GetEffectApplyCount(StaffBase staff, int playerRosterNum, ref int batter, ref int pitcher)
	    {
		    if( staff == null )
		    {
			    return false;
		    }
		    return GetEffectApplyCount(staff, CardManager.Inst.GetRosterPlayers(playerRosterNum), ref batter, ref pitcher);
	    }

	    /// <summary>
	    /// Slot 0 is active without any roster lookup; otherwise the manager comes from the
	    /// numbered roster and stays null if that roster is missing, which makes the overload below
	    /// return false.
	    /// </summary>
	    public static bool IsActiveHeaderStaffSkill(int slotIndex, StaffBase header, int rosterNum)
	    {
		    if( slotIndex == 0 )
		    {
			    return true;
		    }
		    // staff header 
		    StaffBase manager = null;
		    StaffRoster lRoster = StaffManager.Inst.FindRoster(rosterNum);
		    if( lRoster != null )
		    {
			    manager = lRoster[StaffPosition.Manager];
		    }

		    return IsActiveHeaderStaffSkill(slotIndex, header, manager);
	    }

		/// <summary>
		/// Slot 0 always counts as active; other slots need a Head staff and a Manager staff. The
		/// result then checks only the attributes both kind conditions demand. Example: header Team
		/// with manager TeamNYear compares team alone, header Team with manager Year matches
		/// unconditionally, and Ignore on either side passes. Missing kind data or an unlisted
		/// combination falls through to false.
		/// </summary>
		public static bool IsActiveHeaderStaffSkill(int slotIndex, StaffBase header, StaffBase manager)
		{
			if( slotIndex == 0 )
			{
				return true;
			}
			// staff header 
			if( !(header != null && header.enum_position == StaffPosition.Head) )
			{
				return false;
			}

			// staff manager
			if( !(manager != null && manager.enum_position == StaffPosition.Manager) )
			{
				return false;
			}

			StaffKindDefineData headerData = StaffKindDefineTBL.GetData(header.position, header.kind);
			StaffKindDefineData managerData = StaffKindDefineTBL.GetData(manager.position, manager.kind);


			if( headerData != null && managerData != null )
			{
				switch( headerData.condition )
				{
					case AbilityCondition.TeamNYear:
						switch( managerData.condition )
						{
							case AbilityCondition.TeamNYear: return manager.teamNO == header.teamNO && manager.year == header.year;
							case AbilityCondition.Team: return manager.teamNO == header.teamNO;
							case AbilityCondition.Year: return manager.year == header.year;
							case AbilityCondition.Ignore: return true;
						}
						break;

					case AbilityCondition.Team:
						switch( managerData.condition )
						{
							case AbilityCondition.TeamNYear: return manager.teamNO == header.teamNO;
							case AbilityCondition.Team: return manager.teamNO == header.teamNO;
							case AbilityCondition.Year: return true;
							case AbilityCondition.Ignore: return true;
						}
						break;

					case AbilityCondition.Year:
						switch( managerData.condition )
						{
							case AbilityCondition.TeamNYear: return manager.year == header.year;
							case AbilityCondition.Team: return true;
							case AbilityCondition.Year: return manager.year == header.year;
							case AbilityCondition.Ignore: return true;
						}
						break;

					case AbilityCondition.Ignore:
						return true;
				}
			}

			return false;
		}
		#endregion

	    #region Apply Stat
	    /// <summary>
		/// 스탭 스텟 적용 (player.stat = stat)
		/// <para> 외부에서 호출하지 말아주세요.! </para>
		/// </summary>
		public static bool ApplyStaffStat(List<StaffBase> staffList, List<PlayerBase> playerList)
		{
			// Returns true even when no staff applied, since the per-staff results are dropped;
			// null entries in staffList are rejected one by one by the inner overload.
			if( staffList == null || playerList == null )
			{
				return false;
			}

			foreach( StaffBase staff in staffList )
			{
				ApplyStaffStat(staff, playerList);
			}
			return true;
		}
	
		public static bool ApplyStaffStat(StaffBase staff, List<PlayerBase> playerList)
		{
			if( staff == null )
			{
				return false;
			}

			// Each player receives the stats in its own staffStatus.
			foreach( PlayerBase player in playerList )
			{
				ApplyStaffStat(staff, player, player.staffStatus);
			}
			return true;
		}
		
		public static bool ApplyStaffStat(StaffBase staff, PlayerBase player)
		{
			if( staff == null )
			{
				return false;
			}
			return ApplyStaffStat(staff, player, player.staffStatus);
		}

		// staff.stat을 player의 staffStatus에 할당
		public static bool ApplyStaffStat(StaffBase staff, PlayerBase player, StatUnit statUnit)
		{
			if( staff == null || player == null )
			{
				return false;
			}

			// A Head staff writes its single enchant-deck value into all 14 stat slots, but only
			// for players whose enchant lies in its range; other positions copy their own per-stat
			// values slot by slot after passing the position, team and year checks. Slots 0 to 13
			// are reached by casting the loop index to PlayerAddStat.
			if( staff.enum_position == StaffPosition.Head )
			{
				if( !IsSatisfyStaffEnchant(staff, player) )
				{
					return false;
				}

				for( int i = 0; i < 14; ++i )
				{
					statUnit.Set((PlayerAddStat)i, staff.enchantDeck.value);
				}
			}
			else
			{
				if( !IsSatisfyStaffType(staff, player) )
				{
					return false;
				}
				for( int i = 0; i < 14; ++i )
				{
					statUnit.Set((PlayerAddStat)i, staff.stat[((PlayerAddStat)i)]);
				}
			}
			return true;
		}
	
		// staff.stat을 player의 staffStatus에 할당
		public static bool ApplyStaffStat(StaffRoster roster, PlayerBase player, StatUnit statUnit)
		{
			// True when at least one roster staff matched the player; an empty roster gives false.
			if( roster == null ) return false;

			bool bRet = false;
			List<StaffBase> list = roster.list;
			for( int i = 0; i < list.Count; i++ )
			{
				if( ApplyStaffStat(list[i], player, statUnit) )
				{
					bRet = true;
				}
			}
			return bRet;
		}

		public static bool ApplyStaffStat(Match.TeamInfo teamInfo)
		{
			if( teamInfo.staffs == null || teamInfo.staffs.list == null )
			{
				return false;
			}

			// Every staff in the team is added onto every player through AppendStaffStat instead
			// of the Set-based overloads above.
			foreach(PlayerBase player in teamInfo.players)
			{
				foreach(StaffBase staff in teamInfo.staffs.list)
				{
					AppendStaffStat(staff, player);
				}
			}
			return true;
		}

		/// <summary>
		/// 스태프의 스텟 플레이어에 추가 
		/// <para> 외부에서 호출하지말아주세요 </para>
		/// </summary>
		public static bool AppendStaffStat(List<StaffBase> staffList, List<PlayerBase> playerList)
		{
			if( staffList == null || playerList == null )
			{
				return false;
			}
			foreach(StaffBase staff in staffList)
			{
				AppendStaffStat(staff, playerList);
			}
			return true;
		}
	
		/// <summary> 스태프의 스텟 플레이어에 추가 </summary>
		public static bool AppendStaffStat(StaffBase staff, List<PlayerBase> playerList)
		{
			if( staff == null || playerList == null )
			{
				return false;
			}
			foreach(PlayerBase player in playerList)
			{
				AppendStaffStat(staff, player);
			}
			return true;
		}
		
		/// <summary> 스태프의 스텟 플레이어에 추가 </summary>
		public static bool AppendStaffStat(StaffBase staff, PlayerBase player)
		{
			return AppendStaffStat(staff, player, player.staffStatus);
		}
		
		/// <summary> 스태프의 스텟 플레이어에 추가 </summary>
		public static bool AppendStaffStat(StaffBase staff, PlayerBase player, StatUnit statUnit)
		{
			// Same gating as ApplyStaffStat, but each slot goes through statUnit.Add rather than
			// Set; only a null statUnit is rejected up front.
			if( statUnit == null ) return false;

			if( staff.enum_position == StaffPosition.Head )
			{
				if( !IsSatisfyStaffEnchant(staff, player) )
				{
					return false;
				}

				for( int i = 0; i < 14; ++i )
				{
					statUnit.Add((PlayerAddStat)i, staff.enchantDeck.value);
				}
			}
			else
			{
				if( !IsSatisfyStaffType(staff, player) )
				{
					return false;
				}
				for( int i = 0; i < 14; ++i )
				{
					statUnit.Add((PlayerAddStat)i, staff.stat[((PlayerAddStat)i)]);
				}
			}
			return true;
		}
		
		/// <summary> 스태프의 스텟 플레이어에 추가 </summary>
		public static bool AppendStaffStat(StaffRoster roster, PlayerBase player, StatUnit statUnit)
		{
			// True when at least one roster staff was added for this player.
			if( roster == null ) return false;

			bool bRet = false;
			List<StaffBase> list = roster.list;
			for( int i = 0; i < list.Count; i++)
			{
				if( AppendStaffStat(list[i], player, statUnit) )
				{
					bRet = true;
				}
			}
			return bRet;
		}

		/// <summary>
		/// Looks up the kind definition by position and data.kind; a missing row means the staff
		/// matches no player.
		/// </summary>
		public static bool IsSatisfyStaffType(StaffBase staff, PlayerBase player)
		{
			if( staff == null )
			{
				return false;
			}
			StaffKindDefineData data = StaffKindDefineTBL.GetData(staff.position, staff.data.kind);
			if( data == null )
			{
				return false;
			}

			return IsSatisfyStaffType(data.condition, staff, player);
		}

		/// <summary>
		/// Position is checked first, so a Head staff never passes. Example: a Batter staff with a
		/// Year condition matches a non-pitcher whose year equals the staff's or whose card kind is
		/// a year joker. An unlisted condition value returns false.
		/// </summary>
		public static bool IsSatisfyStaffType(AbilityCondition type, StaffBase staff, PlayerBase player)
		{
			if( !CompareStaffType_Position(staff, player) )
			{
				return false;
			}

			switch( type )
			{
				case AbilityCondition.TeamNYear: // 팀, 연도 적용
				{
					if( !CompareStaffType_Team(staff, player) || !CompareStaffType_Year(staff, player) )
					{
						return false;
					}
				}
				break;

				case AbilityCondition.Year: // 연도만 적용
				{
					if( !CompareStaffType_Year(staff, player) )
					{
						return false;
					}
				}
				break;

				case AbilityCondition.Team: // 팀만 적용
				{
					if( !CompareStaffType_Team(staff, player) )
					{
						return false;
					}
				}
				break;

				case AbilityCondition.Ignore: // 제한없음
				{
					// nothing
				}
				break;

				default:
					return false;
			}

			return true;
		}
		
		/// <summary>
		/// Both range ends are inclusive: with min 3 and max 5, enchant 3, 4 and 5 match and 6 does
		/// not.
		/// </summary>
		public static bool IsSatisfyStaffEnchant(StaffBase staff, PlayerBase player)
		{
			if( staff == null|| player == null)
			{
				return false;
			}

			if( staff.enchantDeck.minEffectRange <= (player.playerEnchant)
				&& player.playerEnchant  <= staff.enchantDeck.maxEffectRange )
			{
				return true;
			}

			return false;
		}

		public static bool CompareStaffType_Position(StaffBase staff, PlayerBase player)
		{
			if( staff == null || player == null )
			{
				return false;
			}

			// Managers fit any player, Head staff never do, Batter staff fit only non-pitchers and
			// Pitcher staff only pitchers; any other position falls through to true.
			switch( staff.enum_position )
			{
				case StaffPosition.Manager:
					break;

				case StaffPosition.Head:
					return false;

				case StaffPosition.Batter:
					if( player.isPitcher )
					{
						return false;
					}
					break;

				case StaffPosition.Pitcher:
					if( !player.isPitcher )
					{
						return false;
					}
					break;
			}

			return true;
		}

		public static bool CompareStaffType_Year(StaffBase staff, PlayerBase player)
		{
			if( staff == null || player == null )
			{
				return false;
			}

			// A card kind flagged as a year joker matches any staff year; if the kind row is
			// missing, plain equality decides.
			var pkd = PlayerDefineKindTBL.GetKindData(player.cardKind);
			if( pkd != null && pkd.isYearJoker ) return true;

			return staff.data.year.Equals( player.year );
		}

		public static bool CompareStaffType_Team(StaffBase staff, PlayerBase player)
		{
			if( staff == null || player == null )
			{
				return false;
			}

			// A team-joker card kind matches any staff team; otherwise the staff's teamNO must
			// equal the player's teamNo.
			var pkd = PlayerDefineKindTBL.GetKindData(player.cardKind);
			if( pkd != null && pkd.isTeamJoker ) return true;

			return staff.data.teamNO.Equals( player.playerData.teamNo );
		}
	    #endregion

	    #region Skill
	    /// <summary>
	    /// The chain resolves to a table row keyed by position, kind and the staff's current grade;
	    /// a null staff or null data gives null before any lookup.
	    /// </summary>
	    public static StaffSkillData GetStaffSkillData(StaffBase stBase)
	    {
		    if( stBase != null )
		    {
			    return GetStaffSkillData(stBase.data, stBase.grade);
		    }
		    return null;
	    }

	    public static StaffSkillData GetStaffSkillData(StaffData stData, int grade)
	    {
		    if( stData != null )
		    {
			    return GetStaffSkillData(stData.position, stData.kind, grade);
		    }

		    return null;
	    }

	    public static StaffSkillData GetStaffSkillData(int position, int kind, int grade)
	    {
		    return StaffSkillTBL.GetData(position, kind, grade);
	    }
	    #endregion

	    #region Upgrade
	    /// <summary>
	    /// Stat gain expected from the next grade: next row's lastStat minus the current one.
	    /// Example: 120 now and 150 next gives 30. It returns 0 for a null staff or when either row
	    /// is missing, such as when no next-grade row exists.
	    /// </summary>
	    public static int GetStatUpgradeRandomValue(StaffBase sBase)
	    {
		    if( sBase != null )
		    {
			    int nextGrade = sBase.grade + 1;
			    StaffStatData curData = StaffStatTBL.GetData(sBase.enum_position, sBase.kind, sBase.grade);
			    StaffStatData nextData = StaffStatTBL.GetData(sBase.enum_position, sBase.kind, nextGrade);
			    if( curData != null && nextData != null )
			    {
				    return (nextData.lastStat - curData.lastStat);
			    }
		    }
		    return 0;
	    }

	    /// <summary>
	    /// Fills the label and icon with the grade one above the current one; on a null staff or
	    /// missing row it returns false and leaves both widgets as they were.
	    /// </summary>
	    public static bool SetStaffNextGrade(UILabel label, UISprite sprite, UnitEnum.Size size, StaffBase sBase)
	    {
        	if( sBase != null )
	        {
		        int nextGrade = sBase.grade + 1;
		        StaffDefineGradeData nextData = StaffDefineGradeTBL.GetData(nextGrade);
		        if( nextData != null )
		        {
			        UIUtil.SetLabel(label, StaffCard.Utility.GetGrade(nextData));
			        StaffCard.Utility.SetCardIcon(sprite, StaffCard.Utility.GetGradeIcon(nextData, size));
			        return true;
		        }
	        }
	        return false;
	    }
	    #endregion

		#region Training
		public static int GetTrainingCount()
		{
			int nCount = 0;

			// A null staff list counts as zero in training.
			List<StaffBase> sBaseList = StaffManager.Inst.GetStaffs();
			if( sBaseList == null ) return nCount;

			for(int i = 0; i < sBaseList.Count; ++i)
			{
				if( sBaseList[i].isTraining ) ++nCount;
			}

			return nCount;
		}

		public static bool IsAvailableTraining(StaffBase sBase)
		{
			if( sBase == null )
			{
				return false;
			}
			StaffKindDefineData definedata = StaffKindDefineTBL.GetData(sBase.position, sBase.kind);
			if( definedata != null )
			{
				// The kind must allow training, and a staff already in training can't start again.
				return definedata.isTraining && !sBase.isTraining;
			}
			return false;
		}

		/// <summary>
		/// Staff with a skill are never stat-protected. The table row is keyed by the staff's
		/// statCount, and count may go up to protectCount inclusive: with protectCount 2, a count
		/// of 2 gives true.
		/// </summary>
		public static bool IsProtectStat(StaffBase sBase, int count)
		{
			if( sBase == null )
			{
				return false;
			}
			if( sBase.isSkill )
			{
				return false;
			}

			StaffTrainingProtectData data = StaffTrainingProtectTBL.GetData(sBase.position, StaffTrainingType.Stat, sBase.statCount);
			if( data != null )
			{
				return count <= data.protectCount ? true : false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Unlike IsProtectStat this bound is strict: with protectCount 2, only counts 0 and 1 give
		/// true.
		/// </summary>
		public static bool IsProtectDeckOrSkill(StaffBase sBase, StaffTrainingType type, int count)
		{
			if( sBase == null )
			{
				return false;
			}

			StaffTrainingProtectData data = StaffTrainingProtectTBL.GetData(sBase.position, type);
			if( data != null )
			{
				return count < data.protectCount ? true : false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Both outputs start at 0 and grow as costs accumulate: the base training cost for the
		/// kind, then one protect-cost row chosen by the number of protected stats (looked up, not
		/// multiplied), then fixed rows at count 1 for deck and skill protection. Cash rows go to
		/// cash and point rows to gold; other money types add nothing. Example: a base of 1000
		/// points, a stat row of 50 cash and a deck row of 30 cash give gold 1000 and cash 80.
		/// </summary>
		public static void CalcTrainingCost(StaffBase sBase, StaffProtectData pData, out int gold, out int cash)
		{
			gold = 0;
			cash = 0;
			if( sBase == null || pData == null )
			{
				return;
			}

			StaffTrainingData tdata = StaffTrainingTBL.GetData(sBase.position, sBase.kind);
			if( tdata != null )
			{
				switch((E_GAME_MONEY)tdata.moneyType)
				{
				case E_GAME_MONEY.eGM_CASH:		cash += tdata.moneyValue; break;
				case E_GAME_MONEY.eGM_POINT:	gold += tdata.moneyValue; break;
				}
			}

			int nStatCount = pData.protectedStatCount;
			if( 0 < nStatCount )
			{
				StaffTrainingProtectCostData cdata = StaffTrainingProtectCostTBL.GetData(sBase.position, StaffTrainingType.Stat, nStatCount);
				if( cdata != null )
				{
					switch(cdata.moneyType)
					{
					case E_GAME_MONEY.eGM_CASH:		cash += cdata.moneyValue; break;
					case E_GAME_MONEY.eGM_POINT:	gold += cdata.moneyValue; break;
					}
				}
			}

			if( pData.isDeck )
			{
				StaffTrainingProtectCostData cdata = StaffTrainingProtectCostTBL.GetData(sBase.position, StaffTrainingType.Deck, 1);
				if( cdata != null )
				{
					switch(cdata.moneyType)
					{
					case E_GAME_MONEY.eGM_CASH:		cash += cdata.moneyValue; break;
					case E_GAME_MONEY.eGM_POINT:	gold += cdata.moneyValue; break;
					}
				}
			}
			
			if( pData.isSkill )
			{
				StaffTrainingProtectCostData cdata = StaffTrainingProtectCostTBL.GetData(sBase.position, StaffTrainingType.Skill, 1);
				if( cdata != null )
				{
					switch(cdata.moneyType)
					{
					case E_GAME_MONEY.eGM_CASH:		cash += cdata.moneyValue; break;
					case E_GAME_MONEY.eGM_POINT:	gold += cdata.moneyValue; break;
					}
				}
			}
		}

		/// <summary>
		/// The ref outputs are left unchanged when the staff is null or has no training row, so
		/// callers must preset them.
		/// </summary>
		public static void CalcTrainingQuickCost(StaffBase sBase, ref E_GAME_MONEY moneyType, ref int moneyValue)
		{
			if( sBase == null )
			{
				return;
			}

			StaffTrainingData tdata = StaffTrainingTBL.GetData(sBase.position, sBase.kind);
			if( tdata != null )
			{
				moneyType = (E_GAME_MONEY)tdata.quickMoneyType;
				moneyValue = tdata.quickMoneyValue;
			}
		}
		#endregion
	}
}
