/*
 * Upgrade scene states, pitcher or batter filters and sorts, plus three trainers.
 */
using UnityEngine;

namespace TeamManage.PlayerUpgrade
{
    public enum SceneState
    {
        None,
        Enchant,
        Training,
        Awaken,
        LimitBreak,
    }

    public enum PositionFilterType
    {
        PosAll = 0,
        PosPitcher,
        PosBatter,
    }

    public enum PlayerSortType
    {
        HighOverall = 0,
        LowOverall,
        /// <summary>
        /// OldPlayer is 2 and NewPlayer 3 here, the reverse of the other PlayerSortType enums.
        /// </summary>
        OldPlayer,
        NewPlayer,
    }
}

namespace TeamManage.PlayerUpgrade.Training
{
    public enum Trainer
    {
        A,
        B,
        C
    }
}
