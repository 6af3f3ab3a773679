/*
 * Decides which player cards pass a filter and in what order they sort, and builds sublists of
 * cards for one year or one team. Filtering is a per-card predicate and Sorting returns a
 * comparison result, each picked by an enum value. The two list helpers copy matching cards into a
 * new list.
 */
using System.Collections.Generic;

namespace Card
{
    /** 카드 필터와 정렬 */
    public static class Sort
    {
        // Filtering
        public static bool Filtering(FilterType type, PlayerBase PlayerBase)
        {
            // Pitcher and Batter test opposite values of isPitcher, so each card passes exactly
            // one of them, and All passes every card.
            switch (type)
            {
                case FilterType.All: // 전체 필터
                    return true;

                case FilterType.Pitcher: // 투수 필터
                    return PlayerBase.isPitcher;

                case FilterType.Batter: // 타자 필터
                    return false == PlayerBase.isPitcher;
            }

            // Any FilterType without a case above ends here and excludes the card.
            return false;
        }

        // Sorting
        public static int Sorting(SortType type, PlayerBase lpb, PlayerBase rpb, bool isEquip = true)
        {
            // Each high/low and old/new pair calls one comparer with its arguments swapped, so the
            // two orders in a pair are exact reverses of each other.
            switch (type)
            {
                case SortType.HighOverall: // 오버롤 내림차순
                    return TeamManage.Utility.GetRosterInvenCompare(lpb, rpb);

                case SortType.LowOverall: // 오버롤 오름차순
                    return TeamManage.Utility.GetRosterInvenCompare(rpb, lpb);

                case SortType.OldPlayer: // 구카드 순서
                    return Manage.Utility.CompareByUniqueID(lpb, rpb);

                case SortType.NewPlayer: // 신카드 순서
                    return Manage.Utility.CompareByUniqueID(rpb, lpb);

                // Unknown sort types report every pair as equal.
                default:
                    return 0;
            }
        }

        public static List<PlayerBase> GetPlayersFilter2Year(List<PlayerBase> players, int year)
        {
            List<PlayerBase> yearPlayers = new List<PlayerBase>();
            // A null input list gives an empty list rather than null, and matching cards keep
            // their input order.
            if (null != players)
            {
                foreach (PlayerBase player in players)
                {
                    if (player.year == year)
                        yearPlayers.Add(player);
                }
            }

            return yearPlayers;
        }

        public static List<PlayerBase> GetPlayersFilter2Team(List<PlayerBase> players, int team)
        {
            List<PlayerBase> teamPlayers = new List<PlayerBase>();
            // Null handling and ordering match the year filter above, with teamID compared instead
            // of year.
            if (null != players)
            {
                foreach (PlayerBase player in players)
                {
                    if (player.teamID == team)
                        teamPlayers.Add(player);
                }
            }

            return teamPlayers;
        }
    }
}
