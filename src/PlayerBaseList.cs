/*
 * Keeps a player's card collection as a list of PlayerBase objects and answers lookups on it.
 * Cards enter through AddCard, or through BuildCard, which asks PlayerFactory for a new card and
 * stamps the caller's unique ID on it. Lookups scan the list linearly by unique ID or player ID.
 * GetPlayers copies matching cards into a new list, using one of the static predicates at the end
 * as the dgIsEqualCard filter and optionally also requiring roster membership.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBaseList
{
	public delegate bool dgIsEqualCard(PlayerBase card);

	public List<PlayerBase> cards { get; private set; }

	public int cardCount { get { return cards.Count; } }

	public PlayerBase this[int index]
	{
		get { return cards[index]; }
	}

	public PlayerBaseList(int capacity = 50)
	{
		// Capacity is never below 25, so new PlayerBaseList(10) still reserves 25 slots.
		cards = new List<PlayerBase>(Mathf.Max(25, capacity));
	}

	public void Cleanup()
	{
		cards.Clear();
	}

	public bool AddCard(PlayerBase card)
	{
		if (null == card) return false;

		cards.Add(card);
		return true;
	}

	/// <summary>
	/// If the factory fails, it logs the IDs, calls Debug.DebugBreak and returns null without
	/// adding anything.
	/// </summary>
	public PlayerBase BuildCard(int uniqueID, int playerID, int enchant, byte breakValue)
	{
		PlayerBase card = PlayerFactory.BuildNewCard(playerID, enchant, breakValue);
		if (null == card)
		{
			Debug.LogErrorFormat("[CARD] build is failed! ({0},{1},{2})", uniqueID, playerID, enchant);
			Debug.DebugBreak();
			return null;
		}

		card.uniqueID = uniqueID;

		cards.Add(card);
		return card;
	}

	/// <summary>
	/// Removes only the first card whose uniqueID matches.
	/// </summary>
	public PlayerBase RemoveCard(int uniqueID)
	{
		PlayerBase card = null;
		for (int i = 0; i < cards.Count; ++i)
		{
			card = cards[i];
			if (card.uniqueID == uniqueID)
			{
				cards.Remove(card);
				break;
			}
		}

		return card;
	}

	public PlayerBase FindCard(int uniqueID)
	{
		for (int i = 0; i < cards.Count; ++i)
		{
			if (cards[i].uniqueID == uniqueID)
			{
				return cards[i];
			}
		}

		return null;
	}

	public PlayerBase FindCard2CardID(int playerID)
	{
		for (int i = 0; i < cards.Count; ++i)
		{
			if (cards[i].playerID == playerID)
			{
				return cards[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Among cards with this playerID, picks the highest totalStat and breaks ties by higher
	/// playerEnchant; on a full tie the earlier card stays. Example: (300, enchant 2), (300,
	/// enchant 5), (280, enchant 9) yields the second. Because the running maximum starts at 0, a
	/// card with totalStat 0 is chosen only if its enchant is above 0, and null comes back when
	/// nothing qualifies.
	/// </summary>
	public PlayerBase FindCardBestCardID(int playerID)
	{
		int maxStat = 0;
		int maxEnchant = 0;
		PlayerBase playerStat = null;

		for (int i = 0; i < cards.Count; ++i)
		{
			if (cards[i].playerID == playerID)
			{
				if (maxStat < cards[i].totalStat)
				{
					maxStat = cards[i].totalStat;
					maxEnchant = cards[i].playerEnchant;
					playerStat = cards[i];
				}
				else if (maxStat == cards[i].totalStat)
				{
					if (maxEnchant < cards[i].playerEnchant)
					{
						maxEnchant = cards[i].playerEnchant;
						playerStat = cards[i];
					}
				}
			}
		}

		return playerStat;
	}

	public List<PlayerBase> GetPlayers(dgIsEqualCard isEqualCard)
	{
		var cards = new List<PlayerBase>(this.cards.Count);

		foreach (var card in this.cards)
		{
			if (isEqualCard(card))
			{
				cards.Add(card);
			}
		}

		return cards;
	}

	/// <summary>
	/// Keeps a card only if the predicate passes and IsIncludeToRoster(roster) equals isInclude, so
	/// isInclude false selects cards outside that roster.
	/// </summary>
	public List<PlayerBase> GetPlayers(dgIsEqualCard isEqualCard, int roster, bool isInclude = true)
	{
		var cards = new List<PlayerBase>(this.cards.Count);

		foreach (var card in this.cards)
		{
			if (isEqualCard(card) && isInclude == card.IsIncludeToRoster(roster))
			{
				cards.Add(card);
			}
		}

		return cards;
	}

	public static bool IsPlayer(PlayerBase card) { return true; }

	public static bool IsBatter(PlayerBase card)
	{
		bool bPitcher = true;
		return bPitcher != card.IsPitcher();
	}

	public static bool IsPitcher(PlayerBase card)
	{
		bool bPitcher = true;
		return bPitcher == card.IsPitcher();
	}

	/// <summary>
	/// A card is usable while remainRecharter is above 0. The roster predicates use
	/// IsIncludeToRoster with no argument, and the auto-optimizer pair checks only the pitcher
	/// flag.
	/// </summary>
	public static bool IsUsablePlayer(PlayerBase card) { return 0 < card.remainRecharter ? true : false; }
	public static bool IsUsableBatter(PlayerBase card) { return 0 < card.remainRecharter && false == card.IsPitcher() ? true : false; }
	public static bool IsUsablePitcher(PlayerBase card) { return 0 < card.remainRecharter && true == card.IsPitcher() ? true : false; }
	public static bool IsRosterPlayer(PlayerBase card) { return card.IsIncludeToRoster() ? true : false; }
	public static bool IsRosterBatter(PlayerBase card) { return card.IsIncludeToRoster() && false == card.IsPitcher() ? true : false; }
	public static bool IsRosterPitcher(PlayerBase card) { return card.IsIncludeToRoster() && true == card.IsPitcher() ? true : false; }
	public static bool IsNonRostetPlayer(PlayerBase card) { return !card.IsIncludeToRoster() ? true : false; }
	public static bool IsNonRostetBatter(PlayerBase card) { return !card.IsIncludeToRoster() && false == card.IsPitcher() ? true : false; }
	public static bool IsNonRostetPitcher(PlayerBase card) { return !card.IsIncludeToRoster() && true == card.IsPitcher() ? true : false; }
	public static bool IsUsableAutoOptimazerBatter(PlayerBase card) { return false == card.IsPitcher() ? true : false; }
	public static bool IsUsableAutoOptimazerPitcher(PlayerBase card) { return true == card.IsPitcher() ? true : false; }
}
