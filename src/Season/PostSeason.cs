using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The post-season bracket: one schedule for each series from the wild card (C) to the final
	/// (S). Each series is made once the one before it has ended; the round being played is kept in
	/// matchPlaying.
	/// </summary>
	public class PostSeason
	{
		public PostSeason()
		{
			schedules = new List<PostSeasonSchedule>(4);
			matchPlaying = new MatchPlaying();
		}

		public List<PostSeasonSchedule> schedules { get; private set; }
		public MatchPlaying matchPlaying { get; private set; }
		public bool isValid { get; private set; }

		/// <summary>
		/// Rounds of each series: 3, 5, 7, 7.
		/// </summary>
		static int RoundCount(SeasonSeries type)
		{
			switch (type)
			{
				case SeasonSeries.PostSeason_C: return 3;
				case SeasonSeries.PostSeason_B: return 5;
				default: return 7;
			}
		}

		public void Clear()
		{
			schedules.Clear();
			matchPlaying.Clear();
			isValid = false;
		}

		/// <summary>
		/// The bracket starts from the seeds the post-season info gave the teams: the wild card
		/// series is seed 4 against seed 3.
		/// </summary>
		public bool Build(SeasonManager seasonMgr)
		{
			Clear();
			isValid = true;
			return ApplyNextSeries(seasonMgr, SeasonSeries.PostSeason_C);
		}

		public PostSeasonSchedule FindSchedule(SeasonSeries type)
		{
			return schedules.Find(s => s.seriesType == type);
		}

		public PostSeasonSchedule FindScheduleByMatchTeam(SeasonSeries type, int awayID, int homeID)
		{
			PostSeasonSchedule s = FindSchedule(type);
			return (s != null && s.IsMatchTeam(awayID, homeID)) ? s : null;
		}

		public PostSeasonSchedule FindScheduleByUserMatch(SeasonSeries type)
		{
			PostSeasonSchedule s = FindSchedule(type);
			if (s != null && s.isUserMatch) return s;
			return schedules.Find(x => x.isUserMatch);
		}

		public bool IsSeriesEnable(SeasonSeries type) { return FindSchedule(type) != null; }

		public bool IsSeriesEnding(SeasonSeries type)
		{
			PostSeasonSchedule s = FindSchedule(type);
			return s != null && s.isSeriesEnding;
		}

		/// <summary>
		/// With checkEnding, 0 is given while the series goes on (the schedule does so anyway).
		/// </summary>
		public int GetTeamIDByResult(SeasonSeries type, int rank, bool checkEnding = true)
		{
			PostSeasonSchedule s = FindSchedule(type);
			return (s != null) ? s.GetTeamIDByResult(rank) : 0;
		}

		/// <summary>
		/// Makes the schedule of a series: the winner of the series before meets the next seed up
		/// (seed 2 in B, seed 1 in A); the final is between the winners of A and B.
		/// </summary>
		public bool ApplyNextSeries(SeasonManager seasonMgr, SeasonSeries type)
		{
			if (type < SeasonSeries.PostSeason_C || type > SeasonSeries.PostSeason_S) return false;
			if (IsSeriesEnable(type)) return true;

			Team first = null, second = null;
			switch (type)
			{
				case SeasonSeries.PostSeason_C:
					first = seasonMgr.teamMgr.FindTeamBySeedNo(4);
					second = seasonMgr.teamMgr.FindTeamBySeedNo(3);
					break;
				case SeasonSeries.PostSeason_B:
					first = seasonMgr.teamMgr.FindTeam(GetTeamIDByResult(SeasonSeries.PostSeason_C, 1));
					second = seasonMgr.teamMgr.FindTeamBySeedNo(2);
					break;
				case SeasonSeries.PostSeason_A:
					first = seasonMgr.teamMgr.FindTeam(GetTeamIDByResult(SeasonSeries.PostSeason_B, 1));
					second = seasonMgr.teamMgr.FindTeamBySeedNo(1);
					break;
				case SeasonSeries.PostSeason_S:
					first = seasonMgr.teamMgr.FindTeam(GetTeamIDByResult(SeasonSeries.PostSeason_B, 2));
					second = seasonMgr.teamMgr.FindTeam(GetTeamIDByResult(SeasonSeries.PostSeason_A, 1));
					break;
			}
			if (first == null || second == null) return false;

			schedules.Add(new PostSeasonSchedule(type, first, second, RoundCount(type)));
			return true;
		}

		/// <summary>
		/// Puts the next unplayed round of the current series into matchPlaying.
		/// </summary>
		public bool ApplyNextRound(SeasonManager seasonMgr)
		{
			PostSeasonSchedule s = FindSchedule(seasonMgr.seriesType);
			if (s == null) return false;
			MatchInfo next = s.GetNextMatch();
			if (next == null) return false;
			matchPlaying.Clear();
			matchPlaying.Add(new MatchPlay(next, seasonMgr.IsUserTeam(next.awayTeamID) || seasonMgr.IsUserTeam(next.homeTeamID)));
			return true;
		}

		/// <summary>
		/// The played rounds of a series from a round on, to report them to the server.
		/// </summary>
		public bool GatherResultMatches(SeasonSeries type, int startRoundIndex, ref List<MatchInfo> matchInfos)
		{
			PostSeasonSchedule s = FindSchedule(type);
			if (s == null) return false;
			for (int i = startRoundIndex; i < s.matches.Count; ++i)
				if (s.matches[i].isMatchEnd) matchInfos.Add(s.matches[i]);
			return 0 < matchInfos.Count;
		}
	}
}
