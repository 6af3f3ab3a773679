using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The matches of the round being played, and the best batter of the round.
	/// </summary>
	public class MatchPlaying
	{
		public List<MatchPlay> roundMatches { get; private set; }
		/// <summary>
		/// The MVP of the user's match once it has its result: the batter of either side with the
		/// most points (GameMvpPointType: a point a hit and a base more for each base past first, a
		/// point a run batted in and a stolen base); none when no batter scored a point.
		/// </summary>
		public BatterRecord mvpRecord
		{
			get
			{
				MatchPlay m = FindUserMatch();
				if (m == null || !m.IsExitsResult()) return null;
				BatterRecord best = null;
				int bestPoint = 0;
				foreach (TeamRecord team in new TeamRecord[] { m.matchResult.awayTeamRecord, m.matchResult.homeTeamRecord })
					if (team != null)
						foreach (BatterRecord b in team.batterRecords)
						{
							int point = b.GetRecord(BatterRecord.Type.Hit1) + 2 * b.GetRecord(BatterRecord.Type.Hit2) + 3 * b.GetRecord(BatterRecord.Type.Hit3)
								+ 4 * b.GetRecord(BatterRecord.Type.Homerun) + b.GetRecord(BatterRecord.Type.RBI) + b.GetRecord(BatterRecord.Type.StealSuccess);
							if (point > bestPoint) { best = b; bestPoint = point; }
						}
				return best;
			}
		}

		public MatchPlaying()
		{
			roundMatches = new List<MatchPlay>();
		}

		public void Clear()
		{
			roundMatches.Clear();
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
