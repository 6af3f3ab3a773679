using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// The records of one team in the match, gathered from its players' recorders into a
	/// TeamRecord (RefreshRecords), and the team's hold condition.
	/// </summary>
	public class TeamRecorder
	{
		public Team			team			{ get; private set; }
		public TeamRecord	teamRecord		{ get; private set; }
		public int			holdCondition	{ get; set; }

		public TeamRecorder(Team team)
		{
			this.team = team;
			int userID = (team != null && team.teamInfo != null) ? team.teamInfo.userCode : 0;
			int teamID = (team != null && team.teamInfo != null) ? team.teamInfo.teamID : 0;
			teamRecord = new TeamRecord(userID, teamID, team != null && team.isMyTeam);
		}

		IEnumerable<Player> Players()
		{
			if (team == null) yield break;
			if (team.batters != null) foreach (Player p in team.batters) if (p != null) yield return p;
			if (team.pitchers != null) foreach (Player p in team.pitchers) if (p != null && System.Array.IndexOf(team.batters, p) < 0) yield return p;
		}

		/// <summary>Rebuilds the team record from the players who took part.</summary>
		public void RefreshRecords()
		{
			teamRecord.Reset();
			foreach (Player p in Players())
			{
				if (p.batterRec.GetRecord(BatterRecord.Type.Game) > 0)
					teamRecord.InsertBatterRecord(p.batterRec, true);
				if (p.pitcherRec.GetRecord(PitcherRecord.Type.Game) > 0)
					teamRecord.InsertPitcherRecord(p.pitcherRec, true);
			}
		}

		public TeamRecord GetTeamRecord()
		{
			RefreshRecords();
			return teamRecord;
		}

		public BatterRecord GetTeamBatterRecord()	{ return GetTeamRecord().GetTeamBatterRecord(); }
		public PitcherRecord GetTeamPitcherRecord()	{ return GetTeamRecord().GetTeamPitcherRecord(); }
	}
}
