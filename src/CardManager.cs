/*
 * Wraps a PlayerBaseList of the user's cards together with the inventory size. BuildCard and
 * RemoveCard keep one card per unique id, and a card that leaves is also taken out of every
 * roster's lineup through RosterManager. The getters all delegate to PlayerBaseList.GetPlayers
 * with a predicate, some also with a roster number. Initialize replaces the list, so it must run
 * before any card is built.
 */
using System.Collections.Generic;

/// <summary>
/// The user's player cards, filled by E_LOAD (card rows, training rows, lineup rows) and kept up
/// to date by the management replies. invenCount is the size of the card inventory.
/// </summary>
public class CardManager : Singleton<CardManager>
{
	/// <summary>
	/// Starts as an empty list so that cardCount and the getters work before Initialize runs.
	/// </summary>
	public PlayerBaseList cards { get; private set; } = new PlayerBaseList();
	public int invenCount { get; private set; }
	public int cardCount { get { return cards.cardCount; } }

	public void Initialize(int capacity)
	{
		// Any cards built before this call are dropped. Capacity both presizes the list and
		// becomes invenCount.
		cards = new PlayerBaseList(capacity);
		invenCount = capacity;
	}

	public void Destroy() { cards.Cleanup(); }

	/// <summary>
	/// Only the reported size changes; the cards themselves are untouched.
	/// </summary>
	public void ResetInvenCount(int count) { invenCount = count; }

	public PlayerBase BuildCard(int uniqueID, int playerID, int enchant, int breakValue)
	{
		// Removing first makes a rebuild of an existing unique id replace it. That removal also
		// clears the old card from every lineup, and the new card is not put back into any lineup
		// here.
		RemoveCard(uniqueID);
		PlayerBase card = PlayerFactory.BuildNewCard(uniqueID, playerID);
		// When the factory returns null, the old card with this id is already gone.
		if (null == card) return null;
		card.playerEnchant = enchant;
		// The cast keeps the low 8 bits, so 300 would be stored as 44.
		card.breakValue = (byte)breakValue;
		cards.AddCard(card);
		return card;
	}

	/// <summary>Removes the card from the inventory and from every lineup that holds it.</summary>
	public PlayerBase RemoveCard(int uniqueID)
	{
		PlayerBase card = cards.RemoveCard(uniqueID);
		// Lineups are adjusted only when the removed card really has this id and is in a roster;
		// AdjustLineup is called with null on every roster index.
		if (null != card && card.uniqueID == uniqueID && card.IsIncludeToRoster())
		{
			RosterManager rosters = Singleton<RosterManager>.Inst;
			for (int i = 0; i < rosters.rosterCount; ++i) rosters[i].AdjustLineup(uniqueID, null);
		}
		// Null both when nothing was removed and when the removed card carries a different id.
		return null != card && card.uniqueID == uniqueID ? card : null;
	}

	public PlayerBase FindCard(int uniqueID) { return cards.FindCard(uniqueID); }
	public PlayerBase FindCard2CardID(int playerID) { return cards.FindCard2CardID(playerID); }
	public PlayerBase FindCardBestCardID(int playerID) { return cards.FindCardBestCardID(playerID); }

	public List<PlayerBase> GetPlayers() { return cards.GetPlayers(PlayerBaseList.IsPlayer); }
	public List<PlayerBase> GetBatters() { return cards.GetPlayers(PlayerBaseList.IsBatter); }
	public List<PlayerBase> GetPitchers() { return cards.GetPlayers(PlayerBaseList.IsPitcher); }
	public List<PlayerBase> GetRosterPlayers() { return cards.GetPlayers(PlayerBaseList.IsRosterPlayer); }
	/// <summary>
	/// The overloads that take rosterNo pass a plain predicate with the roster number; the ones
	/// passing false pick cards outside that roster.
	/// </summary>
	public List<PlayerBase> GetRosterPlayers(int rosterNo) { return cards.GetPlayers(PlayerBaseList.IsPlayer, rosterNo); }
	public List<PlayerBase> GetRosterBatters() { return cards.GetPlayers(PlayerBaseList.IsRosterBatter); }
	public List<PlayerBase> GetRosterBatters(int rosterNo) { return cards.GetPlayers(PlayerBaseList.IsBatter, rosterNo); }
	public List<PlayerBase> GetRosterPitchers(int rosterNo) { return cards.GetPlayers(PlayerBaseList.IsPitcher, rosterNo); }
	public List<PlayerBase> GetNonRosterPlayers() { return cards.GetPlayers(PlayerBaseList.IsNonRostetPlayer); }
	public List<PlayerBase> GetNonRosterBatters() { return cards.GetPlayers(PlayerBaseList.IsNonRostetBatter); }
	public List<PlayerBase> GetNonRosterPitchers() { return cards.GetPlayers(PlayerBaseList.IsNonRostetPitcher); }
	public List<PlayerBase> GetNonRosterBatters(int rosterNo) { return cards.GetPlayers(PlayerBaseList.IsBatter, rosterNo, false); }
	public List<PlayerBase> GetNonRosterPitchers(int rosterNo) { return cards.GetPlayers(PlayerBaseList.IsPitcher, rosterNo, false); }
	public List<PlayerBase> GetUsableAutoOptimazerBatters(int rosterNo) { return cards.GetPlayers(PlayerBaseList.IsUsableAutoOptimazerBatter); }
	public List<PlayerBase> GetUsableAutoOptimazerPitchers(int rosterNo) { return cards.GetPlayers(PlayerBaseList.IsUsableAutoOptimazerPitcher); }
}
