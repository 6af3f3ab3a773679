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

		/// <summary>
		/// The all-star teams are the team groups of no league (SeasonAllStarDefine keeps their ids).
		/// The user plays the first with his own lineup; the second is lined up slot by slot from the
		/// other teams' season lineups, the better ranked team first.
		/// </summary>
		public bool Build(SeasonManager seasonMgr)
		{
			Clear();
			List<TeamGroupData> groups = TeamGroupTBL.GetListData().FindAll(g => g.teamLeague <= 0);
			if (groups.Count < 2) return false;
			SeasonAllStarDefine.aTeamID = TeamListTBL.GetDataFromTeamNO(groups[0].teamGroupNo).teamID;
			SeasonAllStarDefine.bTeamID = TeamListTBL.GetDataFromTeamNO(groups[1].teamGroupNo).teamID;
			AllStarTeam mine = AddTeam(SeasonAllStarDefine.aTeamID), other = AddTeam(SeasonAllStarDefine.bTeamID);
			SetUserTeam(mine.teamID);

			Match.DataManager data = new Match.DataManager(Match.GameMode.Season);
			data.Initialize();
			data.SetPlayRoster(seasonMgr.playRoster);
			if (TeamFactory.BuildSeasonMyTeam(data, FieldType.Away, seasonMgr.userTeamID, 0, true))
				foreach (PlayerBase p in data.userTeamInfo.players)
					if (p != null && p.position != PlayerPosition.None)
						mine.Add(new AllStarPlayer(p.uniqueID, p.playerID, (int)p.position, p.slotIndex, seasonMgr.userTeamID));

			List<Team> others = seasonMgr.teamMgr.teams.FindAll(t => !t.isUserTeam);
			others.Sort((x, y) => x.rankInfo.ranking.CompareTo(y.rankInfo.ranking));
			List<SeasonTeamLineupData> lineups = new List<SeasonTeamLineupData>();
			foreach (Team t in others) if (SeasonTeamLineupTBL.GetData(t.teamID) != null) lineups.Add(SeasonTeamLineupTBL.GetData(t.teamID));
			for (int i = 0; i < 20 && 0 < lineups.Count; ++i)
			{
				SeasonTeamLineupData l = lineups[i % lineups.Count];
				if (i < 9) other.Add(new AllStarPlayer(0, l.startingBatterLineUp[i], l.startingBatterPosition[i], i, l.teamID));
				else if (i < 14) other.Add(new AllStarPlayer(0, l.startingPitcher[i - 9], (int)PlayerPosition.SP, i - 9, l.teamID));
				else other.Add(new AllStarPlayer(0, l.subPitcher[i - 14], (int)(i < 19 ? PlayerPosition.RP : PlayerPosition.CP), i - 9, l.teamID));
			}
			other.players.RemoveAll(p => p.playerID <= 0);
			return isValid;
		}

		public void Clear()
		{
			teams.Clear();
			userTeamID = 0;
		}
	}
}
