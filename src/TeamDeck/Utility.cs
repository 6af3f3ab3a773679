using System.Collections.Generic;

namespace TeamDeck
{
	/// <summary>
	/// Team deck lookups and whether a deck's terms hold for a player or a roster's lineup.
	/// </summary>
	public static class Utility
	{
		public static TeamDeckData FindTeamDeck(int deckID)
		{
			return (0 < deckID) ? TeamDeckTBL.GetData(deckID) : null;
		}

		/// <summary>
		/// True when the deck (an id of 0 or less is no deck) accepts the player.
		/// </summary>
		public static bool IsEnableAtPlayer(int deckID, PlayerBase player)
		{
			TeamDeckData deck = FindTeamDeck(deckID);
			if (null == deck)
				return true;
			return null != player && IsEnable(deck.deckTerms, player);
		}

		/// <summary>
		/// True when every deck set in ids accepts every player in the roster's lineup.
		/// </summary>
		public static bool IsEnableAtRoster(IDs ids, int rosterNo)
		{
			Roster roster = Singleton<RosterManager>.Inst.FindRoster(rosterNo);
			if (null == roster)
				return false;

			var players = new List<PlayerBase>(roster.GetLineupBatters());
			players.AddRange(roster.GetLineupPitchers());

			foreach (int id in new[] { ids.yearID, ids.teamID, ids.kindID, ids.enchantID })
			{
				TeamDeckData deck = FindTeamDeck(id);
				if (null == deck)
					continue;

				foreach (PlayerBase player in players)
				{
					if (null != player && !IsEnable(deck.deckTerms, player))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A term of 0 or less asks nothing; a joker waives the year or team term.
		/// </summary>
		static bool IsEnable(ITermsInfo terms, PlayerBase player)
		{
			if (0 < terms.year && !terms.isYearJoker && player.year != terms.year)
				return false;
			if (0 < terms.team && !terms.isTeamJoker && player.teamID != terms.team)
				return false;
			if (0 < terms.kind && player.cardKind != terms.kind)
				return false;
			if (0 < terms.enchant && player.playerEnchant < terms.enchant)
				return false;
			return true;
		}
	}
}
