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

		public void Clear() { players.Clear(); userPlayer = null; }
	}
}
