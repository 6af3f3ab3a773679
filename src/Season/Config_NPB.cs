/*
 * Returns fixed season limits: 12 teams in two leagues, division ranking with 2 rank groups of 6
 * ranks.
 */
namespace Season
{
	public class Config_NPB : IConfig
	{
		public int maxTeamCount { get { return 12; } }
		public int maxLeagueCount { get { return 2; } }
		public int maxRankCount { get { return 6; } }
		public int maxRankGroup { get { return 2; } }
		public bool isDivisionRank { get { return true; } }

	}
}
