using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The players of the season homerun derby by seed (one-based); one of them is played by the user.
	/// </summary>
	public class HRDerbyPlayers
	{
		List<Match.HRDerbyPlayer> players = new List<Match.HRDerbyPlayer>();
		Match.HRDerbyPlayer userPlayer;

		public int count { get { return players.Count; } }

		/// <summary>The entrant of his seed (player.no), replacing the one held there.</summary>
		public void Set(Match.HRDerbyPlayer player, bool isUser)
		{
			while (players.Count < player.no) players.Add(null);
			if (players[player.no - 1] == userPlayer) userPlayer = null;
			players[player.no - 1] = player;
			if (isUser) userPlayer = player;
		}

		public Match.HRDerbyPlayer At(int index) { return (0 <= index && index < players.Count) ? players[index] : null; }

		public Match.HRDerbyPlayer FindUserControlPlayer() { return userPlayer; }

		/// <summary>
		/// The player of this (one-based) seed, else the player with this player id.
		/// </summary>
		public Match.HRDerbyPlayer GetPlayer(int key)
		{
			return At(key - 1) ?? players.Find(x => x != null && x.playerID == key);
		}

		public void Clear() { players.Clear(); userPlayer = null; }
	}
}
