/*
 * Roster definitions: sort and filter click delegates, and enums for selection, change steps,
 * lineup kinds, filter contents and position filters.
 */
namespace TeamManage.Roster
{
    /// <summary>
    /// forced defaults to true, so callers invoking the delegate without it pass true.
    /// </summary>
    public delegate void dgOnClickPlayerFilter( PositionFilterType type, bool forced = true );
	public delegate void dgOnClickPlayerSort( PlayerSortType type, bool forced = true );
	public delegate void dgOnSortFilterOpen( SortFilterOpenType type );
    public enum SortFilterOpenType
    {
        SortType = 0,
        FilterType,
    }

	public enum SelectCardType
	{
		None = 0,
		Lineup,
		Inven,
	}

	public enum ChangeCardType
	{
		None = 0,
		Dest,
		Src,
	}

	public enum StepType
	{
		Wait = 0,
		Select,
		Change,
		Max
	}

	public enum LineupType
	{
		Pitcher = 0,
		Batter,
		Staff,
	}

	public enum FilterContents
	{
		Pitcher = 0,
		Batter,
		Usable,
		All,
	}

	public enum PositionFilterType
	{
		/// <summary>
		/// PosDH is 0 here, while TeamManage.Equip.PlayerFilterType starts with PosAll; Usable is
		/// 12, PosPitcher 13, PosBatter 14, Off 15, In 16.
		/// </summary>
		PosDH = 0,
		PosC,
		Pos1B,
		Pos2B,
		Pos3B,
		PosSS,
		PosLF,
		PosCF,
		PosRF,
		PosSP,
		PosRP,
		PosCP,
		Usable,
        PosPitcher,
        PosBatter,
		Off, In,
    }

	public enum PlayerSortType
	{
		HighOverall = 0,
        LowOverall,
		NewPlayer,
		OldPlayer,
		Power,
		RContact,
		LContact,
	}
}
