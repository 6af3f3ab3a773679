/*
 * Owns a private list of StaffBase cards and answers lookups and filtered queries over it, either
 * taking cards built elsewhere or building them through StaffBase.BuildCard. Queries take a
 * dgIsEqualCard predicate, and each returns a new list or a count, so callers never get a
 * reference to the inner list. The static predicates below pick cards by the raw position value in
 * their data, by roster membership (isEquip) or by isAbleUpgrade.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StaffBaseList
{
	public int	count		{get{return lst.Count;}}
	public int	maxCount	{ get; private set; }

	/// <summary>
	/// 해당 리스트에 카드 추가
	/// </summary>
	public StaffBase Add(StaffBase staff)
	{
		// A null card is ignored and null is returned, so callers can chain on the result. No
		// check is made for a uniqueID already in the list.
		if(staff == null) return null;
		
		lst.Add(staff);
		return staff;
	}

	/// <summary>
	/// 해당 리스트에 카드 삭제
	/// </summary>
	public bool Remove(int uniqueID)
	{
		// Removes only the first card whose uniqueID matches; returning right after the removal
		// means the enumeration never continues over the changed list.
		foreach(StaffBase it in lst)
		{
			if(it.uniqueID.Equals(uniqueID))
			{
				lst.Remove(it);
				return true;
			}
		}
		return false;
	}
	 
	public void Clear()	
	{
		lst.Clear();
	}

	public void SetMaxCount(int maxCount)
	{
		this.maxCount = maxCount;
	}

	public StaffBase GetStaff(int uniqueID)
	{
		foreach( StaffBase s in lst )
		{
			// With duplicate uniqueIDs only the first card in insertion order is returned.
			if(s.uniqueID.Equals(uniqueID)) return s;
		}
		
		return null;
	}

	public StaffBase BuildCard(int uniqueID, int staffID, int grade)
	{
		StaffBase card = StaffBase.BuildCard(uniqueID, staffID, grade);
		// An unknown staffID builds nothing, so the list is left unchanged and null is returned.
		if(card == null) return null;

		lst.Add(card);
		return card;
	}

	public List<StaffBase> GetStaffs(dgIsEqualCard isEqualCard)
	{
		List<StaffBase> rs = new List<StaffBase>(lst.Count);
		foreach(StaffBase card in lst)
		{
			if(isEqualCard(card))
			{
				rs.Add(card);
			}
		}
		return rs;
	}

	public List<StaffBase> GetStaffs(dgIsEqualCard isEqualCard, int roster, bool isInclude = true)
	{
		List<StaffBase> rs = new List<StaffBase>(lst.Count);
		foreach(StaffBase card in lst)
		{
			// A card is kept when it passes the predicate and its membership in the given roster
			// equals isInclude, so isInclude false returns the matching cards outside that roster.
			if(isEqualCard(card) && isInclude == card.IsIncludeToRoster(roster))
			{
				rs.Add(card);
			}
		}
		return rs;
	}

	public int GetStaffCount(dgIsEqualCard isEqualCard)
	{
		int count = 0;
		foreach(StaffBase card in lst)
		{
			if(isEqualCard(card))
			{
				++count;
			}
		}
		return count;
	}

	public delegate bool dgIsEqualCard(StaffBase card);
	//----------------------------------------------------------------------------------------
	// predicate

	public static bool IsStaff(StaffBase card)
	{
		// Matches every card, so GetStaffs(IsStaff) returns a copy of the whole list.
		return true;
	}

	public static bool IsManager(StaffBase card)
	{
		// Reads card.data directly, so these position predicates need cards whose data is set.
		return card.data.position.Equals(1);
	}

	public static bool IsHead(StaffBase card)
	{
		return card.data.position.Equals(4);
	}
	
	public static bool IsBatter(StaffBase card)
	{
		return card.data.position.Equals(3);
	}
	
	public static bool IsPitcher(StaffBase card)
	{
		return card.data.position.Equals(2);
	}

	public static bool IsRosterStaff(StaffBase card)
	{
		return card.isEquip;
	}

	public static bool IsNonRosterStaff(StaffBase card)
	{
		return !card.isEquip;
	}

	public static bool IsNonRosterManager(StaffBase card)
	{
		return card.data.position.Equals(1) && !card.isEquip;
	}

	public static bool IsNonRosterHead(StaffBase card)
	{
		return card.data.position.Equals(4) && !card.isEquip;
	}

	public static bool IsNonRosterBatter(StaffBase card)
	{
		return card.data.position.Equals(3) && !card.isEquip;
	}

	public static bool IsNonRosterPitcher(StaffBase card)
	{
		return card.data.position.Equals(2) && !card.isEquip;
	}

	public static bool IsAbleUpgrade(StaffBase card)
	{
		return card.isAbleUpgrade;
	}

	//----------------------------------------------------------------------------------------

	// 리스트는 절대 외부로 배포되지 않도록 합니다.
	// 따라서 리스트가 필요하다면 사용자 객체를 생성하여 리스트에 대한 원본 참조가 생기지
	// 않도록 우회해주시기 바랍니다.
	List<StaffBase> lst = new List<StaffBase>();
}
