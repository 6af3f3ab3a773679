/*
 * Returns fixed season limits: 30 teams in two leagues, division ranking with 6 rank groups of 5
 * ranks.
 */
namespace Season
{
	public class Config_CYVERA : IConfig
	{
		public int maxTeamCount { get { return 30; } }
		public int maxLeagueCount { get { return 2; } }
		public int maxRankCount { get { return 5; } }
		public int maxRankGroup { get { return 6; } }
		public bool isDivisionRank { get { return true; } }

	}
}
