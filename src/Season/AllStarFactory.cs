using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// Builds the two all-star teams of a season from the players the server picked; the user plays
	/// one of them.
	/// </summary>
	public class AllStarFactory
	{
		public AllStarFactory() { teams = new List<AllStarTeam>(2); }

		public List<AllStarTeam> teams { get; private set; }
		public int userTeamID { get; private set; }
		public bool isValid { get { return teams.Count == 2 && 0 < playerCount; } }

		public int playerCount
		{
			get { int n = 0; foreach (AllStarTeam t in teams) n += t.players.Count; return n; }
		}

		public AllStarTeam FindTeam(int teamID) { return teams.Find(t => t.teamID == teamID); }

		public AllStarTeam AddTeam(int teamID)
		{
			AllStarTeam team = FindTeam(teamID);
			if (team == null) { team = new AllStarTeam(teamID); teams.Add(team); }
			return team;
		}

		public void SetUserTeam(int teamID) { userTeamID = teamID; }

		public void Clear()
		{
			teams.Clear();
			userTeamID = 0;
		}
	}
}
