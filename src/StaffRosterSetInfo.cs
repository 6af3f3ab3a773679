/*
 * Holds the roster screen's selection state for one roster number: the destination and source
 * cards, the selected slot type, the step, the sort and the filter. Derived properties go through
 * the StaffManager singleton on every access, so roster, staffs and the two roster numbers reflect
 * the manager's current data rather than a snapshot.
 */
using System.Collections.Generic;

public class StaffRosterSetInfo
{
    public StaffRosterSetInfo(int rosterNo)
    {
        this.rosterNo  = rosterNo;
        this.destStaff = new CardInfo();
        this.srcStaff  = new CardInfo();
    }

    public class CardInfo
    {
        public CardInfo() { Reset(); }

        public StaffBase staff { get; private set; }
        public int uID
        {
            get { return (null != staff) ? staff.uniqueID : 0; }
        }

        /// <summary>
        /// A card with no staff has uID 0 and so is not valid; a staff is valid only when its
        /// uniqueID is positive.
        /// </summary>
        public bool isValid
        {
            get
            {
                return (0 < uID) ? true : false;
            }
        }

        public StaffPosition position
        {
            get { return (null != staff) ? staff.enum_position : StaffPosition.None; }
        }
        public TeamManage.Roster.SelectCardType selType { get; private set; }

        public void SetCard(StaffBase staff, TeamManage.Roster.SelectCardType seltype)
        {
            this.staff    = staff;
            this.selType  = seltype;
        }

        public void Reset()
        {
            staff          = null;
            selType        = TeamManage.Roster.SelectCardType.None;
        }
    }

    public StaffManager  staffMgr        { get { return Singleton<StaffManager>.Inst; } }
    public CardInfo      destStaff       { get; private set; }
    public CardInfo      srcStaff        { get; private set; }
    public int           rosterNo        { get; private set; }
    /// <summary>
    /// Each card's roster number is rosterNo when its staff is equipped in this roster, and -1
    /// otherwise, including when the staff is null.
    /// </summary>
    public int           destRosterNo    { get { return ((CheckResistedThisRoster(destStaff.staff)) ? rosterNo : -1); } }
    public int           srcRosterNo     { get { return ((CheckResistedThisRoster(srcStaff.staff))  ? rosterNo : -1); } }

    public TeamManage.Roster.StepType stepType    { get; private set; }
    public StaffPosition              selectSlotType { get; private set; }
    /// <summary>
    /// With no destination staff, the destination type falls back to the selected slot type, so an
    /// empty slot still reports its position.
    /// </summary>
    public StaffPosition              destType    { get { return ((null != destStaff.staff) ? destStaff.position : selectSlotType); } }

    public StaffRoster      roster  { get { return staffMgr.FindRoster(rosterNo); } }
    public List<StaffBase>  staffs  { get { return GetStaffList(selectSlotType); } }

    public Staff.SortType   sortType    { get; private set; }
    public Staff.FilterType filterType  { get; private set; }

    /// <summary>
    /// Reset clears both cards and the slot type but leaves rosterNo, step, sort and filter as they
    /// are.
    /// </summary>
    public void Reset()
    {
        destStaff.Reset();
        srcStaff.Reset();

        SetSelectSlotType(StaffPosition.None);
    }

    /// <summary>
    /// Manager, Batter, Pitcher and Head each use their own non-roster query for rosterNo. Any
    /// other position, including None, falls through to GetNonRosterStaffs.
    /// </summary>
    public List<StaffBase> GetStaffList(StaffPosition position)
    {
        switch (position)
        {
            case StaffPosition.Manager  : return staffMgr.GetNonRosterManagers(rosterNo);
            case StaffPosition.Batter   : return staffMgr.GetNonRosterBatters(rosterNo);
            case StaffPosition.Pitcher  : return staffMgr.GetNonRosterPitchers(rosterNo);
            case StaffPosition.Head     : return staffMgr.GetNonRosterHeads(rosterNo);
            default                     : return staffMgr.GetNonRosterStaffs(rosterNo);
        }
    }

    public bool CheckResistedThisRoster(StaffBase staff)
    {
        if (null == staff)
        {
            return false;
        }

        return roster.IsEquip2UniqueID(staff.uniqueID);
    }

    public void SetDestCard(StaffBase staff, TeamManage.Roster.SelectCardType seltype)
    {
        destStaff.SetCard(staff, seltype);
    }

    public void SetSrcCard(StaffBase staff, TeamManage.Roster.SelectCardType seltype)
    {
        srcStaff.SetCard(staff, seltype);
    }

    public void SetSelectSlotType(StaffPosition type)
    {
        selectSlotType = type;
    }

    public void SetStepType(TeamManage.Roster.StepType type)
    {
        stepType = type;
    }

    public void SetFilterType(Staff.FilterType type)
    {
        filterType = type;
    }

    public void SetSortType(Staff.SortType type)
    {
        sortType = type;
    }
}
