/*
 * Two serializable label groups for the versus history screen. VersusHistoryRecordInfo fills
 * fifteen caption and value pairs: match counts, win rate, longest streak, and team batting and
 * pitching totals. It shows dashes when no match has been played, figures when user records exist,
 * and zeros otherwise. VersusHistoryTeamInfo shows the team name, the current season points, and a
 * win, loss and draw tally of the recent-games list. Each group writes only to its own labels and
 * holds no other state.
 */
using Manage;

using System;

using UnityEngine;

[Serializable]
public class VersusHistoryRecordInfo
{
    /// <summary>
    /// The numeric value of each member indexes both label_Desc and label_Value. Both arrays
    /// therefore need fifteen entries in this order.
    /// </summary>
    public enum recordType
    {
        MatchCount,
        Win,
        Lose,
        Draw,
        WinRate,
        MaxSuccessive,
        AVG,
        HIT,
        Homerun,
        Steal,
        ERA,
        OBA,
        WHIP,
        StrikeOut,
        BSD
    }

    [SerializeField] UILabel[] label_Desc = null;
    [SerializeField] UILabel[] label_Value = null;

    public void Apply(VersusInfo info)
    {
        // 리그 매치내역 셋팅
        int matchCount = info.winCount + info.loseCount + info.drawCount;

        SetTitleAndValue(recordType.MatchCount, 940039, Utility.GetMoneyText(matchCount));

        SetTitleAndValue(recordType.Win, 900153, Utility.GetMoneyText(info.winCount));
        SetTitleAndValue(recordType.Lose, 900154, Utility.GetMoneyText(info.loseCount));
        SetTitleAndValue(recordType.Draw, 900155, Utility.GetMoneyText(info.drawCount));

        // A total of zero or below turns every derived figure into "-". This also keeps the later
        // division from running with a zero divisor.
        if (info.matchTotalCount <= 0)
        {
            SetTitleAndValue(recordType.WinRate, 900156, "-");
            SetTitleAndValue(recordType.MaxSuccessive, 900161, "-");

            SetTitleAndValue(recordType.AVG, 900115, "-");
            SetTitleAndValue(recordType.HIT, 900114, "-");
            SetTitleAndValue(recordType.Homerun, 900106, "-");
            SetTitleAndValue(recordType.Steal, 900112, "-");

            SetTitleAndValue(recordType.ERA, 900143, "-");
            SetTitleAndValue(recordType.OBA, 900136, "-");
            SetTitleAndValue(recordType.WHIP, 900137, "-");
            SetTitleAndValue(recordType.StrikeOut, 900129, "-");
            SetTitleAndValue(recordType.BSD, 900134, "-");
        }
        else if (info.userRecords != null)
        {
            BatterRecord batterRecord   = info.userRecords.GetTeamBatterRecord();
            PitcherRecord pitcherRecord = info.userRecords.GetTeamPitcherRecord();
            // The win rate is wins over matchTotalCount. For example, 7 wins out of 10 total gives
            // 0.7, shown as "0.700" by the F3 format.
            float winRate = (float)info.winCount / (float)info.matchTotalCount;

            SetTitleAndValue(recordType.WinRate, 900156, winRate.ToString("F3"));
            SetTitleAndValue(recordType.MaxSuccessive, 900161, Utility.GetMoneyText(info.maxSuccessiveCount));

            SetTitleAndValue(recordType.AVG, 900115, batterRecord.AVG.ToString("F3"));
            SetTitleAndValue(recordType.HIT, 900114, batterRecord.HIT.ToString());
            // Homerun, steal, strikeout and BSD values come from fixed positions in the raw record
            // arrays, not from named properties, so those positions must match the record layout.
            SetTitleAndValue(recordType.Homerun, 900106, batterRecord.record[6].ToString());
            SetTitleAndValue(recordType.Steal, 900112, batterRecord.record[13].ToString());

            SetTitleAndValue(recordType.ERA, 900143, pitcherRecord.ERA.ToString("F2"));
            SetTitleAndValue(recordType.OBA, 900136, pitcherRecord.OBA.ToString("F3"));
            SetTitleAndValue(recordType.WHIP, 900137, pitcherRecord.WHIP.ToString("F2"));
            SetTitleAndValue(recordType.StrikeOut, 900129, pitcherRecord.record[10].ToString());
            SetTitleAndValue(recordType.BSD, 900134, pitcherRecord.record[11].ToString());
        }
        else
        {
            // 승률
            float winRate = (float)info.winCount / (float)info.matchTotalCount;

            // With matches played but no user records, every figure shows "0"; the dash is kept
            // for the no-match case.
            SetTitleAndValue(recordType.WinRate, 900156, "0");
            SetTitleAndValue(recordType.MaxSuccessive, 900161, "0");

            SetTitleAndValue(recordType.AVG, 900115, "0");
            SetTitleAndValue(recordType.HIT, 900114, "0");
            SetTitleAndValue(recordType.Homerun, 900106, "0");
            SetTitleAndValue(recordType.Steal, 900112, "0");

            SetTitleAndValue(recordType.ERA, 900143, "0");
            SetTitleAndValue(recordType.OBA, 900136, "0");
            SetTitleAndValue(recordType.WHIP, 900137, "0");
            SetTitleAndValue(recordType.StrikeOut, 900129, "0");
            SetTitleAndValue(recordType.BSD, 900134, "0");
        }
    }

    void SetTitleAndValue(recordType type, int stringID, string value)
    {
        UIUtil.SetLabel(label_Desc[(int)type], stringID);
        UIUtil.SetLabel(label_Value[(int)type], value);
    }
}

[Serializable]
public class VersusHistoryTeamInfo
{
    [SerializeField] UILabel[] label_Desc = null;
    [SerializeField] UILabel[] label_Value = null;

    [SerializeField] UILabel label_DescRecentGames = null;
    [SerializeField] UILabel label_ValueRecentGames = null;

    public void Apply(VersusInfo info)
    {
        SetRecentGames(info.vsHistory);

        // Slot 0 shows the logged-in team's name from UserBase, and slot 1 shows the current
        // season's points.
        SetTitleAndValue(0, 954015, Singleton<UserBase>.Inst.TeamName);
        SetTitleAndValue(1, 900163, Utility.GetMoneyText(info.rateInfo.currSeasonCurrPoint));
    }

    void SetRecentGames(Versus.History history)
    {
        // An empty list shows a count of 0 with a 0-0-0 record. The loop below would give the same
        // result on empty input.
        if (history.matchResultPoints.Count <= 0)
        {
            SetRecentGamesLabel(0, 0, 0, 0);
            return;
        }

        int nWin    = 0;
        int nLose   = 0;
        int nDraw   = 0;

        // Only result codes 0, 1 and 2 are tallied. Any other code still adds to the count but to
        // none of the three totals. For example, results 1,0,1,2,5 give count 5, wins 2, losses 1,
        // draws 1.
        for (int i = 0; i < history.matchResultPoints.Count; i++)
        {
            // 패
            if (history.matchResultPoints[i].result == 0) nLose++;
            // 승
            if (history.matchResultPoints[i].result == 1) nWin++;
            // 무
            if (history.matchResultPoints[i].result == 2) nDraw++;
        }

        SetRecentGamesLabel(history.matchResultPoints.Count, nWin, nLose, nDraw);
    }

    void SetRecentGamesLabel(int count, int win, int lose, int draw)
    {
        // The count and the three totals are filled into localized format strings 912089 and
        // 913011.
        UIUtil.SetLabel(label_DescRecentGames, Utility.GetStringFormat(912089, count));
        UIUtil.SetLabel(label_ValueRecentGames, Utility.GetStringFormat(913011, win, lose, draw));
    }

    void SetTitleAndValue(int index, int stringID, string value)
    {
        UIUtil.SetLabel(label_Desc[index], stringID);
        UIUtil.SetLabel(label_Value[index], value);
    }
}
