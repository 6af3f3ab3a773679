/*
 * Holds the sort, filter and roster choices for a player list, which change only through the
 * setters.
 */
namespace TeamManage
{
    /// <summary>
    /// 선수정보 : 정렬, 필터, 로스터
    /// </summary>
    public class PlayerSetInfo
    {
        public PlayerSetInfo()
        {
            Initialize();
        }

        /// <summary>
        /// Only sort and roster are given here, so filterType keeps its enum's zero value because
        /// Initialize is not called.
        /// </summary>
        public PlayerSetInfo(Equip.PlayerSortType sortType, Equip.RosterType rosterType)
        {
            this.sortType = sortType;
            this.rosterType = rosterType;
        }

        public void Initialize()
        {
            // These are the defaults used by the parameterless constructor and by any later reset.
            sortType = Equip.PlayerSortType.HighOverall;
            filterType = Equip.PlayerFilterType.PosAll;
            rosterType = Equip.RosterType.RosterA;
        }

        public void SetRosterType(Equip.RosterType type)
        {
            rosterType = type;
        }

        public void SetSortType(Equip.PlayerSortType type)
        {
            sortType = type;
        }

        public void SetFilterType(Equip.PlayerFilterType type)
        {
            filterType = type;
        }

        public Equip.RosterType rosterType { get; private set; }
        public Equip.PlayerSortType sortType { get; private set; }
        public Equip.PlayerFilterType filterType { get; private set; }
    }
}
