/*
 * Returns fixed season limits: 8 teams in one league, 8 ranks in a single group, no division
 * ranking.
 */
namespace Season
{
	public class Config_CPBL : IConfig
	{
		public int maxTeamCount { get { return 8; } }
		public int maxLeagueCount { get { return 1; } }
		public int maxRankCount { get { return 8; } }
		public int maxRankGroup { get { return 1; } }
		public bool isDivisionRank { get { return false; } }
	}
}
