namespace Season
{
	/// <summary>
	/// The pennant race: the schedule of the regular season and the round being played.
	/// </summary>
	public class PennantRace
	{
		public PennantRace()
		{
			matchSchedule = new MatchSchedule();
			matchPlaying = new MatchPlaying();
		}

		public MatchSchedule matchSchedule { get; private set; }
		public MatchPlaying matchPlaying { get; private set; }
		public bool isValid { get { return 0 < matchSchedule.roundCount; } }

		public void Clear()
		{
			matchSchedule.Clear();
			matchPlaying.Clear();
		}

		/// <summary>
		/// Puts the matches of the season's current round into matchPlaying; the user's match is
		/// the one his team plays.
		/// </summary>
		public bool ApplyNextRound(SeasonManager seasonMgr)
		{
			System.Collections.Generic.List<MatchInfo> round = matchSchedule.GetRound(seasonMgr.roundNumber);
			if (round == null) return false;
			matchPlaying.Clear();
			foreach (MatchInfo m in round)
				matchPlaying.Add(new MatchPlay(m, seasonMgr.IsUserTeam(m.awayTeamID) || seasonMgr.IsUserTeam(m.homeTeamID)));
			return true;
		}
	}
}
