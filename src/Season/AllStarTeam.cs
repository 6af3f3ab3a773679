using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// One of the two all-star teams and its players.
	/// </summary>
	public class AllStarTeam
	{
		public AllStarTeam(int tID)
		{
			teamID = tID;
			players = new List<AllStarPlayer>();
		}

		public int teamID { get; private set; }
		public List<AllStarPlayer> players { get; private set; }

		public void Add(AllStarPlayer player) { if (player != null) players.Add(player); }
	}
}
