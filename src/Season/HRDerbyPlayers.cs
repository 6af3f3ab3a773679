using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The players of the season homerun derby; one of them is played by the user.
	/// </summary>
	public class HRDerbyPlayers
	{
		List<Match.HRDerbyPlayer> players = new List<Match.HRDerbyPlayer>();
		Match.HRDerbyPlayer userPlayer;

		public int count { get { return players.Count; } }

		public void Add(Match.HRDerbyPlayer player, bool isUser)
		{
			players.Add(player);
			if (isUser) userPlayer = player;
		}

		public Match.HRDerbyPlayer At(int index) { return (0 <= index && index < players.Count) ? players[index] : null; }

		public Match.HRDerbyPlayer FindUserControlPlayer() { return userPlayer; }

		/// <summary>
		/// The player with this player id, else the player of this (one-based) round slot.
		/// </summary>
		public Match.HRDerbyPlayer GetPlayer(int key)
		{
			Match.HRDerbyPlayer p = players.Find(x => x != null && x.playerID == key);
			return p ?? At(key - 1);
		}

		public void Clear() { players.Clear(); userPlayer = null; }
	}
}
