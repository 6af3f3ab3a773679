/*
 * Tracks staff cards and where they are placed. StaffManager is a shared instance that pairs a
 * StaffBaseList of owned cards with a StaffRosterList. The StaffRosterList maps roster numbers to
 * StaffRoster objects, whose slots are keyed by staff position. A roster must be built with
 * BuildRoster before cards can be equipped into it, and placing or removing a card notifies it
 * through OnActiveRoster, OnRemoveRoster or OnClearRoster. StaffSlotList and StaffSlot keep a
 * separate four-slot arrangement, keyed 0 to 3, that fills only empty slots and sends no
 * notifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class StaffRosterList
{
	private Dictionary<int, StaffRoster> dic = new Dictionary<int, StaffRoster>();

	public StaffRosterList()
	{

	}

	public StaffRoster this[int rosterNum] {
		get {
			return dic.ContainsKey(rosterNum) ? dic[rosterNum] : null;
		}
	}

	public int count {
		get {
			return dic.Count;
		}
	}

	/// <summary>
	/// A roster number that is already present returns its existing roster, so the Add below never
	/// meets a duplicate key.
	/// </summary>
	public StaffRoster BuildRoster(int rosterNum)
	{
		if (null != this[rosterNum])
			return this[rosterNum];
		dic.Add(rosterNum, new StaffRoster(rosterNum));
		return this[rosterNum];
	}

	/// <summary>
	/// Empties every roster through AllUnEquip but keeps the rosters themselves, so count is
	/// unchanged afterwards.
	/// </summary>
	public void Clear()
	{
		foreach (KeyValuePair<int, StaffRoster> item in dic)
		{
			item.Value.AllUnEquip();
		}
	}

	/// <summary>
	/// Returns null for an unknown roster; otherwise returns a list of the equipped cards that is
	/// built anew on each call.
	/// </summary>
	public List<StaffBase> GetRosterList(int rosterNum)
	{
		return ((null != this[rosterNum]) ? this[rosterNum].list : null);
	}

	public bool IsFullSlot(int rosterNum)
	{
		return (null != this[rosterNum] ? this[rosterNum].isFullSlot : false);
	}

	public bool IsEquip2SlotType(int rosterNum, int slotType)
	{
		return (null != this[rosterNum]) ? this[rosterNum].IsEquip2SlotType(slotType) : false;
	}

	/// <summary>
	/// True when any roster, checked in turn, holds a card with this uniqueID.
	/// </summary>
	public bool IsEquip2UniqueID(int uniqueID)
	{
		foreach (KeyValuePair<int, StaffRoster> item in dic)
		{
			if (item.Value.IsEquip2UniqueID(uniqueID))
				return true;
		}
		return false;
	}
}


public class StaffRoster {

	/// <summary>
	/// Every roster starts with empty slots for positions 1 to 4, and Equip can add further
	/// positions later.
	/// </summary>
	public StaffRoster(int rosterNum = 1) {

		this.rosterNum = rosterNum;

		dic.Add(1, new SlotData());
		dic.Add(3, new SlotData());
		dic.Add(2, new SlotData());
		dic.Add(4, new SlotData());
	}

	/// <summary>
	/// Skips empty slots, so a roster with two of its four slots filled yields two cards.
	/// </summary>
	public List<StaffBase> list {
		get {
			List<StaffBase> value = new List<StaffBase>();
			foreach (KeyValuePair<int, SlotData> item in dic)
			{
				if(item.Value.isEmpty) continue;
				value.Add(item.Value.card);
			}
			return value;
		}
	}

	public StaffBase this[int staffPosition] {
		get {
			return dic.ContainsKey(staffPosition) ? dic[staffPosition].card : null;
		}
	}

	public StaffBase this[StaffPosition position] {
		get {
			return this[(int)position];
		}
	}

	/// <summary>
	/// True only when every slot holds a card; the zero-slot check returns false instead of the
	/// true that an empty loop would give.
	/// </summary>
	public bool isFullSlot {
		get {
			if (0 >= dic.Count) 
				return false;
			foreach (KeyValuePair<int, SlotData> pair in dic) {
				if (pair.Value.isEmpty)
					return false;
			}
			return true;
		}
	}

	public int rosterNum {
		get;
		private set;
	}

	/// <summary>
	/// Places the card in the slot for its own data.position. Position 0 is refused, and any other
	/// position without a slot gets a new slot. A card already in that slot receives OnRemoveRoster
	/// before the new card receives OnActiveRoster, so equipping the same card twice sends both
	/// calls to that card.
	/// </summary>
	public bool Equip(StaffBase card) {
		if (null == card) 
			return false;

		if(card.data.position == 0)
			return false;

		if (!dic.ContainsKey(card.data.position))
			dic.Add(card.data.position, new SlotData());
		if (null != dic[card.data.position].card)
			dic[card.data.position].card.OnRemoveRoster(rosterNum);

		dic[card.data.position].card = card;
		dic[card.data.position].card.OnActiveRoster(rosterNum);
		return true;
	}

	/// <summary>
	/// Clears the slot at the card's position whichever card occupies it. Returns false when that
	/// slot is missing or already empty.
	/// </summary>
	public bool UnEquip(StaffBase card) {
		if (null == card) 
			return false;
		if (!dic.ContainsKey(card.data.position))
			return false;

		if (!dic[card.data.position].isEmpty) {
			dic[card.data.position].card.OnRemoveRoster(rosterNum);
			dic[card.data.position].card = null;
			return true;
		}

		return false;
	}

	public bool UnEquip(int position) {
		if (!dic.ContainsKey(position))
			return false;

		if (!dic[position].isEmpty) {
			dic[position].card.OnRemoveRoster(rosterNum);
			dic[position].card = null;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Calls OnClearRoster rather than OnRemoveRoster, and keeps every slot key so the roster can
	/// be refilled.
	/// </summary>
	public void AllUnEquip() {
		foreach (KeyValuePair<int, SlotData> pair in dic) {
			if (null != pair.Value.card)
				pair.Value.card.OnClearRoster();
			pair.Value.card = null;
		}
	}

	public bool IsEquip2SlotType(int slotType) {
		return dic.ContainsKey(slotType) ? !dic[slotType].isEmpty : false;
	}

	public bool IsEquip2UniqueID(int uniqueID) {
		foreach (KeyValuePair<int, SlotData> pair in dic) {
			if (!pair.Value.isEmpty) {
				if (pair.Value.card.uniqueID.Equals(uniqueID))
					return true;
			}
		}
		return false;
	}

	public class SlotData {
		public StaffBase card = null;
		public SlotData() {
		}
		public bool isEmpty {
			get {
				return null == card;
			}
		}
	}

	private Dictionary<int, SlotData> dic = new Dictionary<int, SlotData>();

}



public class StaffSlotList {
	private Dictionary<int, StaffSlot> dic = new Dictionary<int, StaffSlot>();

	public StaffSlotList() {

	}

	public StaffSlot this[int rosterNum] {
		get {
			return dic.ContainsKey(rosterNum) ? dic[rosterNum] : null;
		}
	}

	/// <summary>
	/// Returns the existing slot set for a known number; otherwise adds a new set with four empty
	/// slots.
	/// </summary>
	public StaffSlot BuildRoster(int rosterNum) {
		if (dic.ContainsKey(rosterNum))
			return dic[rosterNum];
		dic.Add(rosterNum, new StaffSlot());
		return dic[rosterNum];
	}

	public bool IsEquip(StaffBase card) {
		foreach (KeyValuePair<int, StaffSlot> pair in dic) {
			if (pair.Value.IsEquip(card))
				return true;
		}
		return false;
	}
}

public class StaffSlot {
	public class SlotData {
		public StaffBase card = null;
		public SlotData() {
		}
		public bool isEmpty {
			get {
				return null == card;
			}
		}
	}
	private Dictionary<int, SlotData> dic = new Dictionary<int, SlotData>();

	public StaffSlot() {
		dic.Add(0, new SlotData());
		dic.Add(1, new SlotData());
		dic.Add(2, new SlotData());
		dic.Add(3, new SlotData());
	}

	public bool isFullSlot {
		get {
			foreach (KeyValuePair<int, SlotData> pair in dic) {
				if (pair.Value.isEmpty)
					return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Requires all four slots to be filled, then compares each card's teamNO and year with those
	/// of the first card enumerated. For example, four cards with the same teamNO and year give
	/// true, while a single differing year gives false.
	/// </summary>
	public bool isTypeMatch {
		get {
			if (!isFullSlot)
				return false;
			SlotData first = null;
			foreach (KeyValuePair<int, SlotData> pair in dic) {
				if (null == first) {
					first = pair.Value;
					continue;
				}
				if (!IsTypeEqual(first, pair.Value))
					return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Fills only an empty slot at the card's position and never replaces a card. Returns false for
	/// a position outside 0 to 3 or for a slot already taken, and sends no roster notifications.
	/// </summary>
	public bool Equip(StaffBase card) {
		if (!dic.ContainsKey(card.data.position))
			return false;
		if (dic[card.data.position].isEmpty) {
			dic[card.data.position].card = card;
			return true;
		}
		return false;
	}

	public bool UnEquip(StaffBase card) {
		if (!dic.ContainsKey(card.data.position))
			return false;
		if (!dic[card.data.position].isEmpty) {
			dic[card.data.position].card = null;
			return true;
		}
		return false;
	}

	private bool IsTypeEqual(SlotData desc, SlotData src) {
		if (desc.card.data.teamNO == src.card.data.teamNO &&
			desc.card.data.year == src.card.data.year)
			return true;
		return false;
	}

	public bool IsEquip(int slotType) {
		return dic.ContainsKey(slotType) ? !dic[slotType].isEmpty : false;
	}

	/// <summary>
	/// Matches by uniqueID rather than by reference, so a different object with the same uniqueID
	/// counts as equipped.
	/// </summary>
	public bool IsEquip(StaffBase card) {
		if (null == card)
			return false;
		foreach (KeyValuePair<int, SlotData> pair in dic) {
			if (!pair.Value.isEmpty && pair.Value.card.uniqueID.Equals(card.uniqueID))
				return true;
		}
		return false;
	}
}


public class StaffManager : Singleton<StaffManager>
{
	StaffBaseList lstCards = new StaffBaseList();
	StaffRosterList lstSlots = new StaffRosterList();

	public StaffManager()
	{
	}

	public int cardCount
	{
		get
		{
			return cards.count;
		}
	}

	/// <summary>
	/// Reads and writes the capacity through cards; from outside, only ResetInvenCount can set it.
	/// </summary>
	public int invenCount
	{
		get
		{
			return cards.maxCount;
		}

		private set
		{
			cards.SetMaxCount(value);
		}
	}

	public void ResetInvenCount(int count)
	{
		Debug.LogFormat("[STAFF] inven count reset! ({0} > {1})", invenCount, count);
		invenCount = count;
	}


	public StaffBase BuildCard(int uniqueID, int staffID, int grade)
	{
		return lstCards.BuildCard(uniqueID, staffID, grade);
	}

	/// <summary>
	/// Searches only the cards that GetStaffs returns, those passing StaffBaseList.IsStaff, and
	/// returns null when none of them matches.
	/// </summary>
	public StaffBase FindCard(int uniqueID)
	{
		foreach(StaffBase card in GetStaffs())
		{
			if(card.uniqueID == uniqueID) return card;
		}

		return null;
	}

	public StaffBaseList cards
	{
		get
		{
			return lstCards;
		}
	}

	public List<StaffBase> GetStaffs()
	{
		return cards.GetStaffs(StaffBaseList.IsStaff);
	}

	public List<StaffBase> GetManagers()
	{
		return cards.GetStaffs(StaffBaseList.IsManager);
	}

	public List<StaffBase> GetHead()
	{
		return cards.GetStaffs(StaffBaseList.IsHead);
	}

	public List<StaffBase> GetBatters()
	{
		return cards.GetStaffs(StaffBaseList.IsBatter);
	}

	public List<StaffBase> GetPitchers()
	{
		return cards.GetStaffs(StaffBaseList.IsPitcher);
	}

	public List<StaffBase> GetNonRosterStaffs()
	{
		return cards.GetStaffs(StaffBaseList.IsNonRosterStaff);
	}

	public List<StaffBase> GetNonRosterManagers()
	{
		return cards.GetStaffs(StaffBaseList.IsNonRosterManager);
	}

	public List<StaffBase> GetNonRosterHead()
	{
		return cards.GetStaffs(StaffBaseList.IsNonRosterHead);
	}

	public List<StaffBase> GetNonRosterBatters()
	{
		return cards.GetStaffs(StaffBaseList.IsNonRosterBatter);
	}

	public List<StaffBase> GetNonRosterPitchers()
	{
		return cards.GetStaffs(StaffBaseList.IsNonRosterPitcher);
	}

	public List<StaffBase> GetNonRosterStaffs(int roster)
	{
		return cards.GetStaffs(StaffBaseList.IsStaff, roster, false);
	}

	public List<StaffBase> GetNonRosterManagers(int roster)
	{
		return cards.GetStaffs(StaffBaseList.IsManager, roster, false);
	}

	public List<StaffBase> GetNonRosterBatters(int roster)
	{
		return cards.GetStaffs(StaffBaseList.IsBatter, roster, false);
	}

	public List<StaffBase> GetNonRosterPitchers(int roster)
	{
		return cards.GetStaffs(StaffBaseList.IsPitcher, roster, false);
	}

	public List<StaffBase> GetNonRosterHeads(int roster)
	{
		return cards.GetStaffs(StaffBaseList.IsHead, roster, false);
	}

	public List<StaffBase> GetUpgradeStaffs()
	{
		return cards.GetStaffs(StaffBaseList.IsAbleUpgrade);
	}

	public int GetRosterStaffCount()
	{
		return cards.GetStaffCount(StaffBaseList.IsRosterStaff);
	}

	public int GetNonRosterStaffCount()
	{
		return cards.GetStaffCount(StaffBaseList.IsNonRosterStaff);
	}


	public StaffRosterList slots
	{
		get
		{
			return lstSlots;
		}
	}

	public StaffRoster BuildRoster(int rosterNum)
	{
		return slots.BuildRoster(rosterNum);
	}

	public StaffRoster FindRoster(int rosterNum)
	{
		return this.slots[rosterNum];
	}

	public List<StaffBase> GetRosterList(int rosterNum)
	{
		return slots.GetRosterList(rosterNum);
	}

	public bool IsFullSlot(int rosterNum)
	{
		return slots.IsFullSlot(rosterNum);
	}


	public bool IsEquip2SlotType(int rosterNum, int slotType)
	{
		return slots.IsEquip2SlotType(rosterNum, slotType);
	}

	public bool IsEquip2UniqueID(int uniqueID)
	{
		return slots.IsEquip2UniqueID(uniqueID);
	}

	public StaffBase GetStaffBaseInRoster(int rosterNum, int staffPosition)
	{
		StaffRoster roster = this.FindRoster(rosterNum);
		return roster != null ? roster[staffPosition] : null;
	}

	public bool Initailize()
	{
		return true;
	}

	public void Destroy()
	{
		// After slots.Clear the rosters keep their keys; only their cards are removed, each
		// receiving OnClearRoster.
		cards.Clear();
		slots.Clear();
	}

	public bool Remove(int uniqueID)
	{
		// A card equipped in any roster cannot be removed. Once that check passes, the result is
		// true whatever cards.Remove finds.
		if(IsEquip2UniqueID(uniqueID)) return false;

		cards.Remove(uniqueID);
		return true;
	}

	public bool Equip(int rosterNum, int uniqueID)
	{
		// Fails when the card is not owned or the roster was never built, because this method does
		// not create rosters.
		StaffBase card = cards.GetStaff(uniqueID);
		if (card == null) return false;
		if (slots[rosterNum] == null) return false;

		return slots[rosterNum].Equip(card);
	}

	public bool UnEquip(int rosterNum, int position)
	{
		// rosterNum must already exist here and in AllUnEquip: for an unknown number the indexer
		// returns null, and the call throws NullReferenceException.
		return slots[rosterNum].UnEquip(position);
	}

	public void AllUnEquip(int rosterNum)
	{
		slots[rosterNum].AllUnEquip();
	}
}
