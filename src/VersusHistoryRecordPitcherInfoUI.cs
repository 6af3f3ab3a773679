/*
 * Shows a sortable table of pitcher records for one team. Apply takes the team record's pitcher
 * list, and RefreshRecordTitle sets eight header columns and picks a default sort.
 * RefreshRecordList then sorts the list in place, optionally reverses it, and adds one numbered
 * row per pitcher. The records property holds the team record's own list rather than a copy, so
 * sorting and reversing here change the order seen by any other holder of that TeamRecord.
 */
using Manage;

using System.Collections.Generic;
using UnityEngine;

public class VersusHistoryRecordPitcherInfoUI : VersusHistoryRecordGroupUI
{
    public List<PitcherRecord> records { get; private set; }

    /// <summary>
    /// Sets the title, then the column headers. The list is rebuilt only when the team record and
    /// its pitcher records exist.
    /// </summary>
    public void Apply(TeamRecord teamRecord)
    {
        SetTitle(912101);

        // On the early-return path, records keeps whatever list an earlier Apply stored; only the
        // headers are redrawn.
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
        // Each header slot index, 0 to 7, is tied to one record kind and a localized caption. A
        // slot that changes here must also have a matching case in SortRecordList, or clicking it
        // leaves the list unsorted.
        SetSortTag(0, UnitEnum.PlayerRecord.P_ERA, Utility.GetString(900143));
        SetSortTag(1, UnitEnum.PlayerRecord.P_Game, Utility.GetString(900146));
        SetSortTag(2, UnitEnum.PlayerRecord.P_Win, Utility.GetString(900121));
        SetSortTag(3, UnitEnum.PlayerRecord.P_Lose, Utility.GetString(900123));
        SetSortTag(4, UnitEnum.PlayerRecord.P_Save, Utility.GetString(900124));
        SetSortTag(5, UnitEnum.PlayerRecord.P_Inning, Utility.GetString(900133));
        SetSortTag(6, UnitEnum.PlayerRecord.P_PStrikeOut, Utility.GetString(900129));
        SetSortTag(7, UnitEnum.PlayerRecord.P_WHIP, Utility.GetString(900137));

        // The first refresh has no sort chosen yet. It falls back to ERA with sortLesser false,
        // which skips the Reverse step in RefreshRecordList.
        if (UnitEnum.PlayerRecord.None == sortType)
        {
            sortType = UnitEnum.PlayerRecord.P_ERA;
            sortLesser = false;
        }

        // SortList belongs to the base class and receives the current sort, whether that was
        // chosen earlier or set by the default above.
        SortList(sortType, sortLesser);
    }

    protected override void RefreshRecordList()
    {
        // Old rows are cleared before the null check, so a missing list leaves the table empty
        // instead of stale.
        ClearRecords();

        if (null == records) return;

        SortRecordList();

        //오름차순
        if (sortLesser) records.Reverse();

        int nIndex = 0;
        foreach (PitcherRecord rec in records)
        {
            // The pre-increment numbers rows from 1, so three pitchers get rows 1, 2 and 3 in
            // sorted order.
            ApplyRecord(++nIndex, rec);
        }

        RefreshUI();
    }

    private void SortRecordList()
    {
        // This switch covers more record kinds than the header offers. A kind with no case, such
        // as None, leaves the list in its current order.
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
    {
    }
}
