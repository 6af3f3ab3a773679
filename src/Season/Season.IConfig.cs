/*
 * Read-only season settings: a division-rank flag and four count limits.
 */
namespace Season
{
    public interface IConfig
	{
        bool isDivisionRank { get; }
        int maxTeamCount { get; }
        int maxLeagueCount { get; }
        int maxRankCount { get; }
        int maxRankGroup { get; }
	}
}
