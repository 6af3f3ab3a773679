/*
 * Value sets for equip management: equip events, player sort orders, a pitcher or batter filter, a
 * roster filter, selection state and steps ending in Max 3.
 */
namespace PlayerEquipManage
{
    public enum EquipEventType
    {
        None = 0,
        Equip,
        UnEquip,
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

    public enum PositionFilterType
    {
        Pitcher = 0,
        Batter,
    }

    public enum RosterFilterType
    {
        /// <summary>
        /// RosterA starts at 1, so 0 is not a named member and default(RosterFilterType) matches
        /// none.
        /// </summary>
        RosterA = 1,
        RosterB,
        RosterNone,
    }

    public enum SelectState
    {
        none = 0,
        DestSelect,
        SrcSelect,
    }

    public enum StepType
    {
        PlayerSelect = 0,
        EquipSelect,
        SelectEquipMaterial,
        Max
    }
}
