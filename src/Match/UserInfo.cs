/*
 * Holds a user's match-facing profile as plain settable values: club role and name, current and
 * previous ranking, ranking points, streak, team price, and survival-mode win and loss counts. It
 * has no logic of its own.
 */
namespace Match
{
/////////////////////////////////////////////////////////////////////////////////
// UserInfo
public class UserInfo
{
    public ClubMemberLevel     clubAuthLevel;

    public MatchPlayerStatus   userStatus { get; set; }
    public int                 nowRanking { get; set; }
    public int                 nowRankingPoint { get; set; }
    public int                 nowSuccessive { get; set; }
    public int                 prevRanking { get; set; }
    public string              clubName { get; set; }
    public long                teamPrice { get; set; }
    public int                 survivalWinCount { get; set; }
    public int                 survivalLoseCount { get; set; }

    public UserInfo() {}
}
}
