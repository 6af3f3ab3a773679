/*
 * Shows the pitcher stat table for the occupy history screen on top of VersusHistoryRecordGroupUI.
 * Apply sets the title and takes the team's pitcher list, then calls the two overrides:
 * RefreshRecordTitle lays out the sort tags and picks a default sort, and RefreshRecordList sorts,
 * ranks and draws the rows. Enter and Exit toggle the panel for the IState machine, and Enter also
 * raises onEnterEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyPitcherInfoUI : VersusHistoryRecordGroupUI, IState
{
    #region IState implement
    public dgOnUIEvent onEnterEvent;

    public void Enter()
    {
        SetActive(true);

        if (onEnterEvent != null)
            onEnterEvent();
    }

    public void Execute()
    { }

    public void Exit()
    {
        SetActive(false);
    }
    #endregion


    /// <summary>
    /// This holds a reference to the team's own list, not a copy, so sorting and reversing below
    /// reorder TeamRecord.pitcherRecords in place.
    /// </summary>
    public List<PitcherRecord> records { get; private set; }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(TeamRecord teamRecord)
    {
        SetTitle(912101);

        // With no team record or pitcher list, the sort tags are still drawn, but records keeps
        // whatever it held before and RefreshRecordList is not called here.
        if (teamRecord == null || null == teamRecord.pitcherRecords)
        {
            RefreshRecordTitle();
            return;
        }



        records = teamRecord.pitcherRecords;
        RefreshRecordTitle();
        RefreshRecordList();
    }

    protected override void RefreshRecordTitle()
    {
        // Column slots 0 to 7 are bound to eight pitcher stats, each with its caption string.
        SetSortTag(0, UnitEnum.PlayerRecord.P_ERA, Manage.Utility.GetString(900143));
        SetSortTag(1, UnitEnum.PlayerRecord.P_Game, Manage.Utility.GetString(900146));
        SetSortTag(2, UnitEnum.PlayerRecord.P_Win, Manage.Utility.GetString(900121));
        SetSortTag(3, UnitEnum.PlayerRecord.P_Lose, Manage.Utility.GetString(900123));
        SetSortTag(4, UnitEnum.PlayerRecord.P_Save, Manage.Utility.GetString(900124));
        SetSortTag(5, UnitEnum.PlayerRecord.P_Inning, Manage.Utility.GetString(900133));
        SetSortTag(6, UnitEnum.PlayerRecord.P_PStrikeOut, Manage.Utility.GetString(900129));
        SetSortTag(7, UnitEnum.PlayerRecord.P_WHIP, Manage.Utility.GetString(900137));

        // When sortType still holds the enum's default value, sorting falls back to ERA with
        // sortLesser false.
        if (sortType == default(UnitEnum.PlayerRecord))
        {
            sortType = UnitEnum.PlayerRecord.P_ERA;
            sortLesser = false;
        }

        SortList(sortType, sortLesser);
    }

    protected override void RefreshRecordList()
    {
        // Existing rows are cleared before the null check, so a missing list leaves the table
        // empty.
        ClearRecords();

        if (null == records)
            return;

        SortRecordList();

        // When sortLesser is set, the sorted list is reversed in place, which also changes the
        // order stored in the team record.
        if (sortLesser)
            records.Reverse();

        // Ranks follow the final order and start at 1 through the pre-increment, so three records
        // get ranks 1, 2 and 3.
        int rank = 0;

        foreach(var r in records)
            ApplyRecord(++rank, r, true);

        RefreshUI();

        // Scrolling is enabled only when there are more than seven rows.
        SetEnableByScrollView(7 < records.Count);
    }

    /// <summary>
    /// A sort type with no case here leaves the current order unchanged, and the reverse step in
    /// RefreshRecordList still applies.
    /// </summary>
    private void SortRecordList()
    {
        switch (sortType)
        {
            case UnitEnum.PlayerRecord.P_Game: records.Sort(PitcherRecord.CompareByGame); break;
            case UnitEnum.PlayerRecord.P_Outs: records.Sort(PitcherRecord.CompareByOuts); break;

            case UnitEnum.PlayerRecord.P_Win: records.Sort(PitcherRecord.CompareByWin); break;
            case UnitEnum.PlayerRecord.P_Lose: records.Sort(PitcherRecord.CompareByLose); break;
            case UnitEnum.PlayerRecord.P_Hold: records.Sort(PitcherRecord.CompareByHold); break;
            case UnitEnum.PlayerRecord.P_Save: records.Sort(PitcherRecord.CompareBySave); break;

            case UnitEnum.PlayerRecord.P_OpponentBat: records.Sort(PitcherRecord.CompareByOpponentBat); break;
            case UnitEnum.PlayerRecord.P_SacrificeHit: records.Sort(PitcherRecord.CompareBySacrificeHit); break;
            case UnitEnum.PlayerRecord.P_PHit: records.Sort(PitcherRecord.CompareByPHit); break;
            case UnitEnum.PlayerRecord.P_PHomerun: records.Sort(PitcherRecord.CompareByPHomerun); break;
            case UnitEnum.PlayerRecord.P_PRuns: records.Sort(PitcherRecord.CompareByPRuns); break;
            case UnitEnum.PlayerRecord.P_PStrikeOut: records.Sort(PitcherRecord.CompareByPStrikeOut); break;
            case UnitEnum.PlayerRecord.P_Balls: records.Sort(PitcherRecord.CompareByBalls); break;
            case UnitEnum.PlayerRecord.P_BallD: records.Sort(PitcherRecord.CompareByBallD); break;
            case UnitEnum.PlayerRecord.P_QS: records.Sort(PitcherRecord.CompareByQS); break;
            case UnitEnum.PlayerRecord.P_CG: records.Sort(PitcherRecord.CompareByCG); break;
            case UnitEnum.PlayerRecord.P_SHO: records.Sort(PitcherRecord.CompareBySHO); break;
            case UnitEnum.PlayerRecord.P_Inning: records.Sort(PitcherRecord.CompareByInning); break;
            case UnitEnum.PlayerRecord.P_BSD: records.Sort(PitcherRecord.CompareByBSD); break;
            case UnitEnum.PlayerRecord.P_ERA: records.Sort(PitcherRecord.CompareByERA); break;
            case UnitEnum.PlayerRecord.P_OBA: records.Sort(PitcherRecord.CompareByOBA); break;
            case UnitEnum.PlayerRecord.P_WHIP: records.Sort(PitcherRecord.CompareByWHIP); break;
        }
    }

    public void OnClickSoundChoice()
    { }
}
