using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The matches of the round being played, and the best batter of the round.
	/// </summary>
	public class MatchPlaying
	{
		public List<MatchPlay> roundMatches { get; private set; }
		public BatterRecord mvpRecord { get; private set; }

		public MatchPlaying()
		{
			roundMatches = new List<MatchPlay>();
		}

		public void Clear()
		{
			roundMatches.Clear();
			mvpRecord = null;
			aiBatters.Clear();
			aiPitchers.Clear();
		}

		public void Add(MatchPlay play) { roundMatches.Add(play); }

		public int roundNumber { get { return (0 < roundMatches.Count) ? roundMatches[0].matchInfo.roundNumber : 0; } }

		/// <summary>
		/// Every match of the round has its result.
		/// </summary>
		public bool IsRoundEnd()
		{
			if (roundMatches.Count == 0) return false;
			foreach (MatchPlay m in roundMatches) if (!m.IsExitsResult()) return false;
			return true;
		}

		public MatchPlay FindUserMatch()
		{
			return roundMatches.Find(m => m.isUserMatch);
		}

		List<BatterRecord> aiBatters = new List<BatterRecord>();
		List<PitcherRecord> aiPitchers = new List<PitcherRecord>();

		public void AddAIRecord(BatterRecord batter) { if (batter != null) aiBatters.Add(batter); }
		public void AddAIRecord(PitcherRecord pitcher) { if (pitcher != null) aiPitchers.Add(pitcher); }

		/// <summary>
		/// The records the simulated (AI) matches of the round produced for the teams of a league;
		/// league 0 takes every team.
		/// </summary>
		public bool GatherAIPlayerRecords(out List<BatterRecord> batters, out List<PitcherRecord> pitchers, int league)
		{
			batters = new List<BatterRecord>();
			pitchers = new List<PitcherRecord>();
			foreach (BatterRecord b in aiBatters)
				if (league == 0 || Manage.Utility.GetTeamGroupData(Manage.Utility.GetTeamNoFromTeamID(b.teamID)).teamLeague == league) batters.Add(b);
			foreach (PitcherRecord p in aiPitchers)
				if (league == 0 || Manage.Utility.GetTeamGroupData(Manage.Utility.GetTeamNoFromTeamID(p.teamID)).teamLeague == league) pitchers.Add(p);
			return batters.Count > 0 || pitchers.Count > 0;
		}
	}
}
