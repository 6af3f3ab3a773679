using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// One post-season series (a row of SeasonPostSeasonTBL): two teams, each holding a seed of the
	/// series, and its rounds from SeasonPostSeasonScheduleTBL (home and away by seed). The series
	/// ends when one side has the wins it needs (victoryPoint) or every round is played.
	/// </summary>
	public class PostSeasonSchedule
	{
		public PostSeasonSchedule(SeasonSeries type, Team first, int firstSeed, Team second, int secondSeed, int victoryPoint, List<PostSeasonScheduleData> rounds)
		{
			seriesType = type;
			firstTeam = new SeriesTeam(first);
			secondTeam = new SeriesTeam(second);
			winNeed = victoryPoint;
			matches = new List<MatchInfo>();
			if (rounds == null) return;
			foreach (PostSeasonScheduleData r in rounds)
				matches.Add(new MatchInfo(r.round, r.awayTeam == firstSeed ? firstTeam.teamID : secondTeam.teamID, r.homeTeam == firstSeed ? firstTeam.teamID : secondTeam.teamID));
			matches.Sort((x, y) => x.roundNumber.CompareTo(y.roundNumber));
		}

		public SeasonSeries seriesType { get; private set; }
		public SeriesTeam firstTeam { get; private set; }
		public SeriesTeam secondTeam { get; private set; }
		public List<MatchInfo> matches { get; private set; }
		public int winNeed { get; private set; }

		public bool isUserMatch { get { return firstTeam.isUserTeam || secondTeam.isUserTeam; } }

		/// <summary>
		/// The wins are counted again from the rounds played, so a round just played counts.
		/// </summary>
		public bool isSeriesEnding
		{
			get
			{
				RefreshSeries(null);
				return winNeed <= firstTeam.winCount || winNeed <= secondTeam.winCount || (0 < matches.Count && matches[matches.Count - 1].isMatchEnd);
			}
		}

		public bool IsMatchTeam(int awayID, int homeID)
		{
			return (firstTeam.teamID == awayID && secondTeam.teamID == homeID) || (firstTeam.teamID == homeID && secondTeam.teamID == awayID);
		}

		public MatchInfo FindRoundMatch(int roundNumber, int awayID, int homeID)
		{
			return matches.Find(m => m.roundNumber == roundNumber);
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
		/// 1 for the series winner, 2 for the loser; 0 while the series goes on. Even wins after the
		/// last round go to the better (lower) pennant seed.
		/// </summary>
		public int GetTeamIDByResult(int rank)
		{
			if (!isSeriesEnding) return 0;
			bool firstWins = firstTeam.winCount != secondTeam.winCount ? firstTeam.winCount > secondTeam.winCount : firstTeam.team.seedNo < secondTeam.team.seedNo;
			if (rank == 1) return firstWins ? firstTeam.teamID : secondTeam.teamID;
			return firstWins ? secondTeam.teamID : firstTeam.teamID;
		}
	}
}
