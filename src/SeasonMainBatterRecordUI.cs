/*
 * Lists batters' season records ranked by the selected stat, on one of two column pages with eight
 * sort tags each. Apply first builds the column headers through RefreshRecordTitle, which also
 * picks a default sort when none is set. It then rebuilds the rows through RefreshRecordList,
 * which refreshes the season ranking and asks it for batters ordered by sortType. Rows are limited
 * to the user's team when isUserTeam is set, and IsRequireBats decides whether the ranking applies
 * its bats requirement. Paging, sort state and row rendering come from the base class.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Manage;
using Unit;

public class SeasonMainBatterRecordUI : SeasonPlayerRecordListGroupUI
{
    protected SeasonManager seasonMgr
    {
        get { return Singleton<SeasonManager>.Inst; }
    }

    protected Season.PlayerRecRanking seasonRecRanking
    {
        get { return seasonMgr.playerRecRanking; }
    }
    
    /// <summary>
    /// UI 를 초기화 합니다.
    /// </summary>
    public void Apply(TeamRecord teamRecord)
    {
        // The title step runs first because it replaces a None sortType with the page default that
        // the list step then ranks by.
        RefreshRecordTitle();
        RefreshRecordList();

        SetTitle(900308);
        SetDescLabel(911085);
    }

    protected override void RefreshRecordTitle()
    {
        // isNextRecord selects the second page of columns; each page fills tag slots 0 to 7.
        if (!isNextRecord)
        {
            SetSortTag(0, UnitEnum.PlayerRecord.B_AVG,           Manage.Utility.GetString(900115));
            SetSortTag(1, UnitEnum.PlayerRecord.B_Game,          Manage.Utility.GetString(900146));
            SetSortTag(2, UnitEnum.PlayerRecord.B_Bat,           Manage.Utility.GetString(900101));
            SetSortTag(3, UnitEnum.PlayerRecord.B_AB,            Manage.Utility.GetString(900113));
            SetSortTag(4, UnitEnum.PlayerRecord.B_HIT,           Manage.Utility.GetString(900114));
            SetSortTag(5, UnitEnum.PlayerRecord.B_Hit2,          Manage.Utility.GetString(900140));
            SetSortTag(6, UnitEnum.PlayerRecord.B_Hit3,          Manage.Utility.GetString(900141));
            SetSortTag(7, UnitEnum.PlayerRecord.B_Homerun,       Manage.Utility.GetString(900106));

            // Only an unset sort gets the page default; a sort chosen earlier is kept even after
            // the page flips.
            if (sortType == UnitEnum.PlayerRecord.None)
            {
                sortType = UnitEnum.PlayerRecord.B_AVG;
                sortLesser = false;
            }
        }
        else
        {
            SetSortTag(0, UnitEnum.PlayerRecord.B_RBI,           Manage.Utility.GetString(900107));
            SetSortTag(1, UnitEnum.PlayerRecord.B_Runs,          Manage.Utility.GetString(900108));
            SetSortTag(2, UnitEnum.PlayerRecord.B_StealSuccess,  Manage.Utility.GetString(900112));
            SetSortTag(3, UnitEnum.PlayerRecord.B_Balls,         Manage.Utility.GetString(900110));
            SetSortTag(4, UnitEnum.PlayerRecord.B_StrikeOut,     Manage.Utility.GetString(900109));
            SetSortTag(5, UnitEnum.PlayerRecord.B_SLG,           Manage.Utility.GetString(900117));
            SetSortTag(6, UnitEnum.PlayerRecord.B_OBP,           Manage.Utility.GetString(900116));
            SetSortTag(7, UnitEnum.PlayerRecord.B_OPS,           Manage.Utility.GetString(900118));

            if (sortType == UnitEnum.PlayerRecord.None)
            {
                sortType = UnitEnum.PlayerRecord.B_RBI;
                sortLesser = false;
            }
        }

        SortList(sortType, sortLesser);
    }

    protected override void RefreshRecordList()
    {
        ClearRecords();

        // Refreshes the season-wide ranking before reading it, so the rows reflect the latest
        // records.
        seasonMgr.RefreshPlayerRecRanking();

        // The bats requirement applies only when all teams are shown and the stat is one that
        // IsRequireBats marks true.
        List<BatterRecord> records = seasonRecRanking.GetBatterRecordRanking(sortType, !isUserTeam && IsRequireBats(sortType), true);
        // sortLesser reverses the ranking's order to show the opposite direction.
        if (sortLesser) records.Reverse();

        int rank = 0;
        foreach (BatterRecord record in records)
        {
            bool isUser = seasonMgr.IsUserTeam(record.teamID);
            // Rank counts only shown rows, so numbering stays consecutive when filtering to the
            // user team. For example, user rows at ranking positions 1, 3 and 4 are shown as 1, 2
            // and 3.
            if (!isUserTeam || isUser)
                ApplyRecord(++rank, record, false, isUser);
        }

        RefreshUI();
    }

    private bool IsRequireBats(UnitEnum.PlayerRecord type)
    {
        // True only for average, OPS, OBP and SLG; every other listed type, and any unlisted type,
        // returns false.
        switch (type)
        {
            case UnitEnum.PlayerRecord.B_AVG: return true;
            case UnitEnum.PlayerRecord.B_HIT: return false;            
            case UnitEnum.PlayerRecord.B_Hit2: return false;
            case UnitEnum.PlayerRecord.B_Hit3: return false;
            case UnitEnum.PlayerRecord.B_Homerun: return false;
            case UnitEnum.PlayerRecord.B_RBI: return false;
            case UnitEnum.PlayerRecord.B_Runs: return false;
            case UnitEnum.PlayerRecord.B_StealSuccess: return false;
            case UnitEnum.PlayerRecord.B_OPS: return true;
            case UnitEnum.PlayerRecord.B_Balls: return false;
            case UnitEnum.PlayerRecord.B_BallD: return false;
            case UnitEnum.PlayerRecord.B_OBP: return true;
            case UnitEnum.PlayerRecord.B_SLG: return true;
            case UnitEnum.PlayerRecord.B_Bat: return false;
            case UnitEnum.PlayerRecord.B_AB: return false;
            case UnitEnum.PlayerRecord.B_StrikeOut: return false;
        }

        return false;
    }

    public void OnClickSoundChoice()
    {
    }
}
