using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// One post-season series: the higher seed (second team, at home) against the lower seed, and
	/// the rounds between them. The series ends when one side has the wins it needs.
	/// </summary>
	public class PostSeasonSchedule
	{
		public PostSeasonSchedule(SeasonSeries type, Team first, Team second, int roundCount)
		{
			seriesType = type;
			firstTeam = new SeriesTeam(first);
			secondTeam = new SeriesTeam(second);
			winNeed = roundCount / 2 + 1;
			matches = new List<MatchInfo>(roundCount);
			for (int i = 0; i < roundCount; ++i)
				matches.Add(new MatchInfo(i + 1, firstTeam.teamID, secondTeam.teamID));
		}

		public SeasonSeries seriesType { get; private set; }
		public SeriesTeam firstTeam { get; private set; }
		public SeriesTeam secondTeam { get; private set; }
		public List<MatchInfo> matches { get; private set; }
		public int winNeed { get; private set; }

		public bool isUserMatch { get { return firstTeam.isUserTeam || secondTeam.isUserTeam; } }
		public bool isSeriesEnding { get { return winNeed <= firstTeam.winCount || winNeed <= secondTeam.winCount || (0 < matches.Count && matches[matches.Count - 1].isMatchEnd); } }

		public bool IsMatchTeam(int awayID, int homeID)
		{
			return (firstTeam.teamID == awayID && secondTeam.teamID == homeID) || (firstTeam.teamID == homeID && secondTeam.teamID == awayID);
		}

		public MatchInfo FindRoundMatch(int roundNumber, int awayID, int homeID)
		{
			foreach (MatchInfo m in matches)
				if (m.roundNumber == roundNumber) return m;
			return null;
		}

		/// <summary>
		/// The first round not played yet, null once the series is over.
		/// </summary>
		public MatchInfo GetNextMatch()
		{
			if (isSeriesEnding) return null;
			return matches.Find(m => !m.isMatchEnd);
		}

		/// <summary>
		/// Counts the wins of both sides again from the played rounds.
		/// </summary>
		public void RefreshSeries(SeasonManager seasonMgr)
		{
			firstTeam.Clear();
			secondTeam.Clear();
			foreach (MatchInfo m in matches)
			{
				if (!m.isMatchEnd) continue;
				int win = m.winTeamID;
				if (win == 0) { firstTeam.AddDraw(); secondTeam.AddDraw(); }
				else if (win == firstTeam.teamID) { firstTeam.AddWin(); secondTeam.AddLose(); }
				else { secondTeam.AddWin(); firstTeam.AddLose(); }
			}
		}

		/// <summary>
		/// 1 for the series winner, 2 for the loser; 0 while the series goes on.
		/// </summary>
		public int GetTeamIDByResult(int rank)
		{
			if (!isSeriesEnding) return 0;
			bool firstWins = firstTeam.winCount > secondTeam.winCount;
			if (rank == 1) return firstWins ? firstTeam.teamID : secondTeam.teamID;
			return firstWins ? secondTeam.teamID : firstTeam.teamID;
		}
	}
}
