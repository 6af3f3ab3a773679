/*
 * Returns fixed season limits: 30 teams in one league, 30 ranks in a single group, no division
 * ranking.
 */
namespace Season
{
	public class DefaultConfig : IConfig
	{
		public int maxTeamCount { get { return 30; } }
		public int maxLeagueCount { get { return 1; } }
		public int maxRankCount { get { return 30; } }
		public int maxRankGroup { get { return 1; } }
		public bool isDivisionRank { get { return false; } }
	}
}
