using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One lineup of the user's team (roster 1 is the default one, roster 2 the extra one): the batter
/// slots (0-8 the batting order, then the bench), the pitcher slots (0-4 starters, then the
/// bullpen), the team deck, the uniform and the lineup price the server reports.
/// </summary>
public class Roster
{
	public const int defRosterNo = 1;
	public const int maxRosterNo = 2;

	/// <summary>Another roster can be opened while fewer than maxRosterNo exist.</summary>
	public static bool IsAddable() { return Singleton<RosterManager>.Inst.rosterCount < maxRosterNo; }

	public static class Utility
	{
		/// <summary>The roster number kept under key, defRosterNo when none or no longer valid.</summary>
		public static int GetRosterRegister(string key)
		{
			int rosterNo = PlayerPrefs.GetInt(key, defRosterNo);
			return Singleton<RosterManager>.Inst.IsValidRoster(rosterNo) ? rosterNo : defRosterNo;
		}
	}

	private readonly SortedDictionary<int, PlayerBase> batters = new SortedDictionary<int, PlayerBase>();
	private readonly SortedDictionary<int, PlayerBase> pitchers = new SortedDictionary<int, PlayerBase>();
	/// <summary>Each player's position in this roster (a card holds the place of the roster applied last; Stamp puts this one's back).</summary>
	private readonly Dictionary<PlayerBase, PlayerPosition> positions = new Dictionary<PlayerBase, PlayerPosition>();

	public Roster(int rosterNo) { this.rosterNo = rosterNo; }

	public int rosterNo { get; private set; }
	public TeamDeck.IDs teamDeckIDs;
	public bool isTeamDeckValid { get { return teamDeckIDs.isValid; } }
	public int uniformItemID { get; private set; }
	public long rosterPrice { get; private set; }

	public void ApplyTeamDeck(TeamDeck.IDs ids) { teamDeckIDs = ids; }
	/// <summary>The roster wears a uniform: given by inventory id (equip reply) or by item id.</summary>
	public void ApplyTeamUniform(int id)
	{
		ItemData item;
		uniformItemID = Singleton<ItemManager>.Inst.GetItemByUniqueID(id, out item) ? item.nItemID : id;
	}
	public void ApplyRosterPrice(long price) { rosterPrice = price; }

	private static bool IsPitcherPosition(PlayerPosition pos)
	{
		return pos == PlayerPosition.P || pos == PlayerPosition.SP || pos == PlayerPosition.RP || pos == PlayerPosition.CP;
	}

	/// <summary>Puts player in the slot of the side its position belongs to; a null player empties that slot.</summary>
	public void ApplyLineup(int slotIndex, PlayerPosition pos, PlayerBase player, bool isDefault)
	{
		bool pitcherSide = null != player ? (IsPitcherPosition(pos) || (pos == PlayerPosition.None && player.isPitcher)) : IsPitcherPosition(pos);
		SortedDictionary<int, PlayerBase> side = pitcherSide ? pitchers : batters;
		PlayerBase old;
		if (side.TryGetValue(slotIndex, out old) && old != player)
		{
			side.Remove(slotIndex);
			Release(old);
		}
		if (null == player) return;
		RemoveFromSlots(player);
		side[slotIndex] = player;
		if (pitcherSide) { player.pitcherIndex = slotIndex; player.pitcherPosition = pos; }
		else { player.batterIndex = slotIndex; player.batterPosition = pos; }
		positions[player] = pos;
		player.rosterFlag.Active(rosterNo);
	}

	/// <summary>This roster's slots and positions go back on its players before they are read; the
	/// team's cards outside it hold no place (another roster's would show on this one's spare list).</summary>
	private void Stamp()
	{
		if (this == Singleton<RosterManager>.Inst.FindRoster(rosterNo))
			foreach (PlayerBase p in Singleton<CardManager>.Inst.cards.GetPlayers(PlayerBaseList.IsPlayer, rosterNo, false)) { p.batterIndex = p.pitcherIndex = -1; p.batterPosition = p.pitcherPosition = PlayerPosition.None; }
		foreach (var pair in batters) { pair.Value.batterIndex = pair.Key; pair.Value.batterPosition = positions[pair.Value]; }
		foreach (var pair in pitchers) { pair.Value.pitcherIndex = pair.Key; pair.Value.pitcherPosition = positions[pair.Value]; }
	}

	/// <summary>The card uniqueID leaves the lineup (used as a material or removed); replacement takes its slot when given and not already in it.</summary>
	public void AdjustLineup(int uniqueID, PlayerBase replacement)
	{
		foreach (var side in new[] { batters, pitchers })
		{
			foreach (var pair in new List<KeyValuePair<int, PlayerBase>>(side))
			{
				if (pair.Value.uniqueID != uniqueID) continue;
				side.Remove(pair.Key);
				PlayerPosition pos = positions[pair.Value];
				Release(pair.Value);
				if (null != replacement && replacement.uniqueID != uniqueID && !Contains(replacement))
					ApplyLineup(pair.Key, pos, replacement, false);
			}
		}
	}

	public void Cleanup()
	{
		var all = GetLineupPlayers();
		batters.Clear();
		pitchers.Clear();
		foreach (PlayerBase p in all) Release(p);
	}

	private bool Contains(PlayerBase player) { return batters.ContainsValue(player) || pitchers.ContainsValue(player); }

	private void RemoveFromSlots(PlayerBase player)
	{
		foreach (var side in new[] { batters, pitchers })
			foreach (var pair in new List<KeyValuePair<int, PlayerBase>>(side))
				if (pair.Value == player) side.Remove(pair.Key);
	}

	private void Release(PlayerBase player)
	{
		if (null == player || Contains(player)) return;
		player.rosterFlag.Remove(rosterNo);
	}

	public PlayerBase GetLineupBatter(int uniqueID) { return Find(batters, uniqueID); }
	public PlayerBase GetLineupBatter(int uniqueID, int starter)
	{
		return GetLineupBatters(starter).Find(p => p.uniqueID == uniqueID);
	}
	public PlayerBase GetLineupPitcher(int uniqueID) { return Find(pitchers, uniqueID); }

	public PlayerBase GetLineupBatterByIndex(int index)
	{
		Stamp();
		PlayerBase p;
		return batters.TryGetValue(index, out p) ? p : null;
	}

	public PlayerBase GetLineupBatterByIndex(int index, int starter)
	{
		List<PlayerBase> list = GetLineupBatters(starter);
		return list.Find(p => p.batterIndex == index);
	}

	public PlayerBase GetLineupPitcherByIndex(int index)
	{
		Stamp();
		PlayerBase p;
		return pitchers.TryGetValue(index, out p) ? p : null;
	}

	public List<PlayerBase> GetLineupBatters() { Stamp(); return new List<PlayerBase>(batters.Values); }

	/// <summary>The batters for a game without DH: the starter pitcher (pitcher slot starter) bats in place of the DH.</summary>
	public List<PlayerBase> GetLineupBatters(int starter)
	{
		List<PlayerBase> list = GetLineupBatters();
		PlayerBase pitcher = GetLineupPitcherByIndex(starter);
		int dh = list.FindIndex(p => p.batterPosition == PlayerPosition.DH);
		if (null != pitcher && 0 <= dh) list[dh] = pitcher;
		return list;
	}

	public List<PlayerBase> GetLineupPitchers() { Stamp(); return new List<PlayerBase>(pitchers.Values); }

	/// <summary>The players of a game without DH: the DH sits out when the starter pitcher is there to bat, then the pitchers.</summary>
	public List<PlayerBase> GetLineupPlayers(int starter)
	{
		var list = new List<PlayerBase>(batters.Values);
		if (null != GetLineupPitcherByIndex(starter)) list.RemoveAll(p => p.batterPosition == PlayerPosition.DH);
		list.AddRange(pitchers.Values);
		return list;
	}

	public List<PlayerBase> GetLineupPlayers()
	{
		Stamp();
		var list = new List<PlayerBase>(batters.Values);
		list.AddRange(pitchers.Values);
		return list;
	}

	private PlayerBase Find(SortedDictionary<int, PlayerBase> side, int uniqueID)
	{
		Stamp();
		foreach (PlayerBase p in side.Values) if (p.uniqueID == uniqueID) return p;
		return null;
	}
}
