using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The post-season bracket: one schedule for each series of SeasonPostSeasonTBL, up to the
	/// final (S). Each series is made once the one feeding it has ended; the round being played is
	/// kept in matchPlaying.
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

		public void Clear()
		{
			schedules.Clear();
			matchPlaying.Clear();
			isValid = false;
		}

		/// <summary>
		/// The bracket of SeasonPostSeasonTBL (the season's post-season case) starts from the seeds
		/// the post-season info gave the teams: each series no series before feeds is made at once.
		/// </summary>
		public bool Build(SeasonManager seasonMgr)
		{
			Clear();
			bracket = SeasonPostSeasonTBL.GetMatchDataList(seasonMgr.seasonInfo.postSeasonCase) ?? new List<PostSeasonMatchData>();
			isValid = 0 < bracket.Count;
			foreach (PostSeasonMatchData d in bracket)
				if (Feeder(d) == null && !ApplyNextSeries(seasonMgr, (SeasonSeries)d.seriesType)) return false;
			return isValid;
		}

		List<PostSeasonMatchData> bracket = new List<PostSeasonMatchData>();

		/// <summary>
		/// The series whose winner goes on to this one (its nextSeriesMatchNo), null for a first series.
		/// </summary>
		PostSeasonMatchData Feeder(PostSeasonMatchData d)
		{
			return bracket.Find(x => x.nextSeriesMatchNo == d.seriesMatchNo && 0 < x.nextSeriesMatchNo);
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

		/// <summary>
		/// A series the bracket does not hold (the wild card of a smaller league) counts as over.
		/// </summary>
		public bool IsSeriesEnding(SeasonSeries type)
		{
			PostSeasonSchedule s = FindSchedule(type);
			if (s == null) return !bracket.Exists(d => d.seriesType == (int)type);
			return s.isSeriesEnding;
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
		/// Makes the schedule of a series from its row: the seeds it names, and the winner of the
		/// series that feeds it in the place of the seed it is given (nextSeriesSeedNo). Nothing
		/// follows the final.
		/// </summary>
		public bool ApplyNextSeries(SeasonManager seasonMgr, SeasonSeries type)
		{
			if (type > SeasonSeries.PostSeason_S) return true;
			if (IsSeriesEnable(type)) return true;
			PostSeasonMatchData d = bracket.Find(x => x.seriesType == (int)type);
			if (d == null) return false;

			int firstSeed = d.firstSeedNo, secondSeed = d.secondSeedNo;
			Team first = 0 < firstSeed ? seasonMgr.teamMgr.FindTeamBySeedNo(firstSeed) : null;
			Team second = 0 < secondSeed ? seasonMgr.teamMgr.FindTeamBySeedNo(secondSeed) : null;
			PostSeasonMatchData feeder = Feeder(d);
			if (feeder != null)
			{
				Team winner = seasonMgr.teamMgr.FindTeam(GetTeamIDByResult((SeasonSeries)feeder.seriesType, 1));
				if (first == null) { first = winner; firstSeed = feeder.nextSeriesSeedNo; }
				else { second = winner; secondSeed = feeder.nextSeriesSeedNo; }
			}
			if (first == null || second == null) return false;

			schedules.Add(new PostSeasonSchedule(type, first, firstSeed, second, secondSeed, d.victoryPoint, SeasonPostSeasonTBL.GetScheduleDataList((int)type)));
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
