/*
 * Wraps one scheduled MatchInfo with its user-match and all-star flags, and holds the teams given
 * by SetTeams, a result object made at construction, and the reward given by OnMatchReward.
 */
using Match;

namespace Season
{
	/// <summary>
	/// A match of the current round: its info, its teams and, when played, its result and reward.
	/// </summary>
	public class MatchPlay
	{
		public MatchPlay(MatchInfo info, bool userMatch, bool allStar = false)
		{
			matchInfo = info;
			isUserMatch = userMatch;
			isAllStar = allStar;
			// The result object is made here, so IsExitsResult can read it without a null check.
			matchResult = new GameResult();
		}

		public MatchInfo matchInfo { get; private set; }
		/// <summary>
		/// Team ids are read from the shared MatchInfo, so ResetAwayTeamID or ResetHomeTeamID on it
		/// shows here too.
		/// </summary>
		public int awayTeamID { get { return matchInfo.awayTeamID; } }
		public int homeTeamID { get { return matchInfo.homeTeamID; } }
		public TeamInfo awayTeam { get; private set; }
		public TeamInfo homeTeam { get; private set; }
		public bool isUserMatch { get; private set; }
		public bool isAllStar { get; private set; }
		public GameResult matchResult { get; private set; }
		public GameReward matchReward { get; private set; }

		public void SetTeams(TeamInfo away, TeamInfo home)
		{
			awayTeam = away;
			homeTeam = home;
		}

		public bool IsExitsResult()
		{
			return matchResult.isValid;
		}

		public void OnMatchReward(GameReward gameReward)
		{
			matchReward = gameReward;
		}
	}
}
