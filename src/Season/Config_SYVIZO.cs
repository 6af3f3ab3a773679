/*
 * Returns fixed season limits: 10 teams in one league, 10 ranks in a single group, no division
 * ranking.
 */
namespace Season
{
	public class Config_SYVIZO : IConfig
	{
		public int maxTeamCount { get { return 10; } }
		public int maxLeagueCount { get { return 1; } }
		public int maxRankCount { get { return 10; } }
		public int maxRankGroup { get { return 1; } }
		public bool isDivisionRank { get { return false; } }
	}
}
