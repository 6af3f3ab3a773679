/*
 * Equip list modes, filters, sorts, item states, roster kinds and combine positions.
 */
using UnityEngine;

namespace TeamManage.Equip
{
    public enum ListMode
    {
        Player = 0,
        Equipment,
    }

    public enum EquipFilterType
    {
        All = 0,
        Pitcher,
        Batter,
        /// <summary>
        /// Batter equipment filters start at 11 and pitcher ones at 21, leaving gaps after All,
        /// Pitcher and Batter (0 to 2); BatterGoggles through BatterSpikes run 11 to 16,
        /// PitcherGoggles through PitcherSpikes 21 to 26.
        /// </summary>
        BatterGoggles = 11,
        Bat,
        BatterGlove,
		BatterDefGlove,
        BatterGuard,
        BatterSpikes,
        PitcherGoggles = 21,
        PitcherBubblegum,
        PitcherNecklace,
        PitcherGlove,
        PitcherRosinbag,
        PitcherSpikes,
    }

    public enum PlayerFilterType
    {
        PosAll = 0,
        PosSP,
        PosRP,
        PosCP,
        Pos1B,
        Pos2B,
        Pos3B,
        PosC,
        PosDH,
        PosSS,
        PosRF,
        PosCF,
        PosLF,
    }

    public enum PlayerSortType
    {
        Latest = 0,
        HighOverall,
        LowOverall,
    }

    public enum EquipSortType
    {
        High = 0,
        Low,
        Latest,
    }

    public enum ItemState
    {
        Combine = 0,
        Equip,
    }

    public enum SortFilterOpenType
    {
        SortType = 0,
        FilterType,
    }

    public enum RosterType
    {
        None = 0,
        /// <summary>
        /// RosterA is 1 as in PlayerEquipManage.RosterFilterType, but here 0 is None.
        /// </summary>
        RosterA,
        RosterB,
    }

    public enum CombinePosition
    {
        /// <summary>
        /// Top is 0, and Max (3) counts the three positions.
        /// </summary>
        Top = 0, // Main
        Rightbottom, // Sub1
        Leftbottom, // Sub2
        Max,
    }
}
