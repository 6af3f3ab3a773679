/*
 * Trade filter options; LeagueOption and DivisionOption each use All as 0, and OptionGroup starts
 * at 1.
 */
namespace TeamManage.PlayerTrade
{
    public enum DivisionOption
    {
        All = 0,
        East,
        Central,
        West,
    }

    public enum LeagueOption
    {
        All = 0,
        AL,
        NL,
    }

    public enum OptionGroup
    {
        League = 1,
        Division,
    }

    public enum PositionFilterType
    {
        PosAll = 0,
        PosPitcher,
        PosBatter,
    }

    public enum PlayerSortType
    {
        /// <summary>
        /// LowOverall is 0 here, while the other PlayerSortType enums put HighOverall at 0, so
        /// values don't carry over by number.
        /// </summary>
        LowOverall = 0,
        HighOverall,
        NewPlayer,
        OldPlayer,
    }
}
