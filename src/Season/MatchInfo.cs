namespace Season
{
	/// <summary>
	/// One scheduled match of a season: the teams and, once played, the score and the starting
	/// pitchers.
	/// </summary>
	public class MatchInfo
	{
		public MatchInfo(int round, int awayID, int homeID)
		{
			roundNumber = round;
			awayTeamID = awayID;
			homeTeamID = homeID;
		}

		public int roundNumber { get; private set; }
		public int roundIndex { get { return roundNumber - 1; } }
		public int awayTeamID { get; private set; }
		public int homeTeamID { get; private set; }
		public int awayTeamScore { get; private set; }
		public int homeTeamScore { get; private set; }
		public int awayPitcherUID { get; private set; }
		public int homePitcherUID { get; private set; }
		public bool isMatchEnd { get; private set; }

		/// <summary>
		/// The all-star match is played by the all-star teams, whose ids come with the match start.
		/// </summary>
		public void ResetAwayTeamID(int teamID, bool clearResult)
		{
			awayTeamID = teamID;
			if (clearResult) isMatchEnd = false;
		}

		public void ResetHomeTeamID(int teamID, bool clearResult)
		{
			homeTeamID = teamID;
			if (clearResult) isMatchEnd = false;
		}

		public bool IsMatchTeam(int awayID, int homeID)
		{
			return awayTeamID == awayID && homeTeamID == homeID;
		}

		public void Result(int awayScore, int homeScore)
		{
			awayTeamScore = awayScore;
			homeTeamScore = homeScore;
			isMatchEnd = true;
		}

		public void ResultEx(int awayPitcher, int homePitcher)
		{
			awayPitcherUID = awayPitcher;
			homePitcherUID = homePitcher;
		}

		/// <summary>
		/// The winner's team id, 0 for a draw or a match not played.
		/// </summary>
		public int winTeamID
		{
			get
			{
				if (!isMatchEnd || awayTeamScore == homeTeamScore) return 0;
				return (awayTeamScore > homeTeamScore) ? awayTeamID : homeTeamID;
			}
		}
	}
}
