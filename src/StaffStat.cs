/*
 * StaffStat keeps a card's added stats as one int array indexed by PlayerAddStat under Type.Base,
 * read and written through a bounds-checked indexer. StaffItem wraps a StaffBase with a selection
 * flag and supplies comparers that order by one field and break ties by card kind. StaffItemList
 * holds the StaffItems of one screen, remembers the last sort type and direction, and re-applies
 * them each time Apply rebuilds the items. Selection is changed by uniqueID through Toggle, Select
 * and SelectAll, and the GetStaffs, GetItems, GetUIDs and GetCount queries filter the items with a
 * dgIsSatisfy predicate.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaffStat
{
	public enum	Type
	{
		None = 0,

		/// <summary>
		/// 2014 - 2013 - 2012 합산
		/// </summary>
		Base,
	}

	// Slots of a staff's addStat row in packets (PlayerAddStat order): slot 0 is not sent (see GProtocol.ClubOccupy.cs).
	public const int None = 0, CheeringMotion = 0, Max = (int)PlayerAddStat.Max;

	/// <summary>
	/// Only the Type.Base key is ever added, and its array has PlayerAddStat.Max entries, so
	/// (int)PlayerAddStat serves as the index.
	/// </summary>
	public Dictionary<Type, int[]> dic = new Dictionary<Type, int[]>();

	/// <summary>
	/// StaffID로 부터 생성시에는 기본 ReadBack 로직 가짐
	/// </summary>
	public StaffStat()
	{
		// Creating the Base entry here lets the indexer and the other readers look up Type.Base
		// without a missing-key exception.
		Reset();
	}
	
	/// <summary>
	/// 생성 완료되며 들어온 유저 보유 카드에 대한 스태틱 정보는 readBack 로직 가지고 있지 않아야 함.
	/// </summary>
	public StaffStat(int[] stat)
	{
		// With null input an all-zero Base entry is added, so readers return zero.
		if(stat == null) { Reset(); return; }

		// The input array needs at least PlayerAddStat.Max entries; entries before P_Stamina are
		// not copied and stay zero.
		int[] s = new int[(int)PlayerAddStat.Max];
		for(PlayerAddStat i = PlayerAddStat.P_Stamina; i < PlayerAddStat.Max; ++i)
		{
			s[(int)i] = stat[(int)i];
		}
		
		dic.Add(Type.Base, s);
	}

	public int this[PlayerAddStat type]
	{
		get
		{
			// A type whose index is past the end of the array reads as 0 instead of throwing.
			if(dic[Type.Base] == null || dic[Type.Base].Length <= (int)type) return 0;
			return dic[Type.Base][(int)type];
		}
		set
		{
			// Writes past the end of the array are dropped.
			if(dic[Type.Base] == null || dic[Type.Base].Length <= (int)type) return;
			dic[Type.Base][(int)type] = value;
		}
	}

	public int	GetContact()
	{
		// Unlike the indexer, these reads do no length check.
		int left = dic[Type.Base][(int)PlayerAddStat.B_LContact];
		int right = dic[Type.Base][(int)PlayerAddStat.B_RContact];

		// Averages left and right contact and rounds to the nearest int; Mathf.RoundToInt sends
		// halves to the even value, so 2 and 3 give 2, while 3 and 4 give 4.
		return Mathf.RoundToInt((left + right) / 2.0f);
	}

	/// <summary>
	/// Counts the stats that are above zero, while B_LContact is skipped so that left and right
	/// contact count as one stat. For example, B_LContact 5, B_RContact 6 and P_Stamina 4 with all
	/// else zero count 2.
	/// </summary>
	public int	GetStatCount()
	{
		int count = 0;
		for( int i=0; i<dic[Type.Base].Length; ++i)
		{
			if(0 < dic[Type.Base][i])
			{
				if(i == (int)PlayerAddStat.B_LContact) continue;
				count++;
			}
		}
		return count;
	}

	public void	Reset()
	{
		// Drops any stored values and puts back one zero array of length PlayerAddStat.Max.
		dic.Clear();
		dic.Add(Type.Base, new int[(int)PlayerAddStat.Max]);
	}
}
//==============================================================================================

public class StaffItem
{
	public StaffBase staff { get; private set; }
	/// <summary>
	/// Reads through staff, so the item must wrap a non-null card.
	/// </summary>
	public int uniqueID { get { return staff.uniqueID; } }
	public bool isSelect { get; private set; }

	public StaffItem(StaffBase staff, bool select = false)
	{
		this.staff = staff;
		isSelect = select;
	}

	public void OnSelect()
	{
		isSelect = true;
	}

	public void UnSelect()
	{
		isSelect = false;
	}

	//----------------------------------------------------------------------------------------
	// predicate
	
	/// <summary>
	/// 카드종류
	/// 내림차순(5,4,3, ...)
	/// </summary>
	public static int CompareByStaffKind(StaffItem left, StaffItem right)
	{
		return Staff.Utility.CompareByStaffKind(left.staff, right.staff);
	}

	/// <summary>
	/// 포지션  +  카드종류
	/// 1. 포지션 오름차순
	/// 2. 포지션 같을시 카드종류 내림차순
	/// </summary>
	public static int CompareByStaffPosition(StaffItem left, StaffItem right)
	{
		// Position is compared in the utility's own order, while most comparers below negate the
		// utility result to sort descending; ties fall back to kind.
		int result = Staff.Utility.CompareByStaffPosition(left.staff, right.staff);
		if(result == 0) result = CompareByStaffKind(left, right);
		return result;
	}

	/// <summary>
	/// 팀명 + 카드종류
	/// - 팀명 내림차순
	/// - 카드종류 내림차순
	/// </summary>
	public static int CompareByStaffTeam(StaffItem left, StaffItem right)
	{
		// The minus sign reverses the utility's order for the team field only; the kind tie-break
		// keeps its own order.
		int result = -Staff.Utility.CompareByStaffTeam(left.staff, right.staff);
		if(result == 0) result = CompareByStaffKind(left, right);
		return result;
	}

	/// <summary>
	/// 연봉 + 카드종류
	/// - 연봉 내림차순
	/// - 카드종류 내림차순
	/// </summary>
	public static int CompareByStaffYear(StaffItem left, StaffItem right)
	{
		int result = -Staff.Utility.CompareByStaffYear(left.staff, right.staff);
		if(result == 0) result = CompareByStaffKind(left, right);
		return result;
	}

	/// <summary>
	/// 카드명 + 카드종류
	/// - 이름 내림차순 (ㄱㄴㄷ)
	/// - 카드종류 내림차순
	/// </summary>
	public static int CompareByStaffName(StaffItem left, StaffItem right)
	{
		int result = -Staff.Utility.CompareByStaffName(left.staff, right.staff);
		if(result == 0) result = CompareByStaffKind(left, right);
		return result;
	}

	/// <summary>
	/// 카드 등급 + 카드종류
	/// - 등급 내림차순
	/// - 카드종류 내림차순
	/// </summary>
	public static int CompareByStaffGrade(StaffItem left, StaffItem right)
	{
		// Ties call Staff.Utility.CompareByStaffKind directly, which gives the same result as
		// StaffItem.CompareByStaffKind.
		int result = -Staff.Utility.CompareByStaffEnchant(left.staff, right.staff);
		if(result == 0) result = Staff.Utility.CompareByStaffKind(left.staff, right.staff);
		return result;
	}

	/// <summary>
	/// 카드 경험치 + 카드종류
	/// - 경험치 내림차순
	/// - 카드종류 내림차순
	/// </summary>
	public static int CompareByStaffExp(StaffItem left, StaffItem right)
	{
		int result = -Staff.Utility.CompareByStaffExp(left.staff, right.staff);
		if(result == 0) result = CompareByStaffKind(left, right);
		return result;
	}

	/// <summary>
	/// 로스터 편성 여부
	/// kind 내림차순
	/// </summary>
	public static int CompareByStaffEquip(StaffItem left, StaffItem right)
	{
		// Equip and lock use the utility order without negation.
		int result = Staff.Utility.CompareByStaffEquip(left.staff, right.staff);
		if(result == 0) result = CompareByStaffKind(left, right);
		return result;
	}

	/// <summary>
	/// 누적 능력치
	/// kind 내림차순
	/// </summary>
	public static int CompareByStaffStat(StaffItem left, StaffItem right)
	{
		int result = -Staff.Utility.CompareByStaffStat(left.staff, right.staff);
		if(result == 0) result = CompareByStaffKind(left, right);
		return result;
	}

	/// <summary>
	/// 스킬 보유여부
	/// kind 내림차순
	/// </summary>
	public static int CompareByStaffSkill(StaffItem left, StaffItem right)
	{
		int result = -Staff.Utility.CompareByStaffSkill(left.staff, right.staff);
		if(result == 0) result = CompareByStaffKind(left, right);
		return result;
	}

	/// <summary>
	/// 스킬 포인트
	/// kind 내림차순
	/// </summary>
	public static int CompareByStaffSkillPoint(StaffItem left, StaffItem right)
	{
		int result = -Staff.Utility.CompareByStaffSkillPoint(left.staff, right.staff);
		if(result == 0) result = CompareByStaffKind(left, right);
		return result;
	}

	/// <summary>
	/// 잠금 상태
	/// kind 내림차순
	/// </summary>
	public static int CompareByStaffLock(StaffItem left, StaffItem right)
	{
		int result = Staff.Utility.CompareByStaffLock(left.staff, right.staff);
		if(result == 0) result = CompareByStaffKind(left, right);
		return result;
	}

	//----------------------------------------------------------------------------------------

	public static bool	Sort(List<StaffItem> lst, StaffSortType type, bool isReverse)
	{
		// Only a null list returns false; a type with no case, such as StaffSortType.None, leaves
		// the order as it is.
		if(lst == null)	return false;

		switch(type)
		{
		  // List.Sort is not stable, so items that compare equal on both field and kind may change
		  // their relative order.
		  case StaffSortType.Type: 		lst.Sort(CompareByStaffPosition);	break;
		  case StaffSortType.Team:		lst.Sort(CompareByStaffTeam); 		break;
		  case StaffSortType.Year:		lst.Sort(CompareByStaffYear);		break;
		  case StaffSortType.Name:		lst.Sort(CompareByStaffName);		break;
		  case StaffSortType.Grade:		lst.Sort(CompareByStaffGrade);		break;
		  case StaffSortType.EXP:		lst.Sort(CompareByStaffExp);		break;
		  case StaffSortType.IsEquip:	lst.Sort(CompareByStaffEquip);		break;
		  case StaffSortType.Stat:		lst.Sort(CompareByStaffStat);		break;
		  case StaffSortType.Skill:		lst.Sort(CompareByStaffSkill);		break;
		  case StaffSortType.Lock:		lst.Sort(CompareByStaffLock);		break;
		  case StaffSortType.Kind:		lst.Sort(CompareByStaffKind);		break;
		  case StaffSortType.SkillPoint:	lst.Sort(CompareByStaffSkillPoint);	break;
		}

		// Reversing runs after the sort and flips the whole list, tie-break order included.
		if(isReverse) lst.Reverse();
		return true;
	}
}


public class StaffItemList
{
	/// <summary>
	/// Returns the live internal list, so changes made through it change this object's items.
	/// </summary>
	public List<StaffItem>	staffs { get { return items; } }
	public StaffSortType	sortType { get; private set; }
	public bool				isReversSort { get; private set; }
	/// <summary>
	/// An empty list is never all-selected; otherwise every item must have isSelect set.
	/// </summary>
	public bool				isAllSelected	{get{return 0 < items.Count && getSelectedCount == items.Count ? true : false; }}
	public int				getSelectedCount	{get{return GetCount(IsSelected);}}
	public List<StaffBase>	getSelectedStaffs	{get{return GetStaffs(IsSelected);}}
	public List<int>		getSelectedStaffUIDs	{get{return GetUIDs(IsSelected);}}

	public void Reset()
	{
		items.Clear();
		sortType		= StaffSortType.None;
		isReversSort	= false;
	}
	
	/// <summary>
	/// Every old item and its selection is discarded and one item is made per card, all with the
	/// same select state. The stored sort type and direction are applied again, so the new content
	/// keeps the order the user last chose.
	/// </summary>
	public void Apply(List<StaffBase> list, bool select = false)
	{
		items.Clear();
		foreach(StaffBase it in list)
		{
			items.Add(new StaffItem(it, select));
		}

		StaffItem.Sort(items, sortType, isReversSort);
	}
	
	public void Sort(StaffSortType type, bool revers = false)
	{
		// Type and direction are stored before sorting so later Apply calls reuse them.
		sortType		= type;
		isReversSort	= revers;
		StaffItem.Sort(items, sortType, isReversSort);
	}

	public bool Toggle(int uID)
	{
		// An unknown uID returns false and changes nothing; with duplicate uniqueIDs only the
		// first item is toggled.
		StaffItem item = Find(uID);
		if(item == null) return false;

		if(item.isSelect)	item.UnSelect();
		else				item.OnSelect();
		return true;
	}

	public bool Select(int uID, bool state)
	{
		StaffItem item = Find(uID);
		if(item == null) return false;

		if(state)	item.OnSelect();
		else		item.UnSelect();
		return true;
	}

	public void	SelectAll(bool state)
	{
		foreach(StaffItem it in items)
		{
			if(state)	it.OnSelect();
			else		it.UnSelect();
		}
	}

	public StaffItem Find(int uID)
	{
		foreach(StaffItem it in items)
		{
			// Returns the first item whose card has the given uniqueID, in the current sorted
			// order.
			if(it.staff.uniqueID == uID) return it;
		}
		return null;
	}

	//----------------------------------------------------------------------------------------
	public List<StaffBase> GetStaffs(dgIsSatisfy isSatisfy, int terms = 0)
	{
		// terms is passed to the predicate unchanged; the predicates shown here do not read it.
		List<StaffBase> list = new List<StaffBase>(items.Count);
		foreach(StaffItem it in items)
		{
			if(isSatisfy(it, terms)) list.Add(it.staff);
		}
		return list;
	}

	public List<StaffItem> GetItems(dgIsSatisfy isSatisfy, int terms = 0)
	{
		List<StaffItem> list = new List<StaffItem>(items.Count);
		foreach(StaffItem it in items)
		{
			if(isSatisfy(it, terms)) list.Add(it);
		}
		return list;
	}

	public List<int> GetUIDs(dgIsSatisfy isSatisfy, int terms = 0)
	{
		List<int> list = new List<int>(items.Count);
		foreach(StaffItem it in items)
		{
			if(isSatisfy(it, terms)) list.Add(it.staff.uniqueID);
		}
		return list;
	}

	public int GetCount(dgIsSatisfy isSatisfy, int terms = 0)
	{
		int count = 0;
		foreach(StaffItem it in items)
		{
			if(isSatisfy(it, terms)) count++;
		}
		return count;
	}
	//================================================================================================

	public delegate bool dgIsSatisfy(StaffItem item, int terms);
	
	public static bool IsSelected(StaffItem item, int terms)
	{
		return item.isSelect;
	}

	public static bool IsSelectedAndLock(StaffItem item, int terms)
	{
		return item.isSelect && item.staff.isLock;
	}

	public static bool IsSelectedAndUnlock(StaffItem item, int terms)
	{
		return item.isSelect && !item.staff.isLock;
	}

	public static bool IsSelectedAndNoRelease(StaffItem item, int terms)
	{
		// Selected cards that are locked or placed in any roster match here.
		return item.isSelect && (item.staff.isLock || item.staff.isEquip);
	}
	//================================================================================================

	List<StaffItem> items = new List<StaffItem>(8);
}
