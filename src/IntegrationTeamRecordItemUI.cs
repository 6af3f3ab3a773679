/*
 * One row of the team record list, showing a localized record name and its formatted value.
 * SetType stores which TeamRecordType the row shows, and Apply then fills both labels by switching
 * on that stored type. For that reason SetType must come before Apply. Counts are formatted
 * through GetMoneyText. Rates and averages use fixed decimal formats: three places for win rate,
 * AVG and OBA, and two for ERA, WHIP and runs per game.
 */
using UnityEngine;

public class IntegrationTeamRecordItemUI : UIBase
{
    /// <summary>
    /// Serialized, so a type set in the inspector stays in effect until SetType overwrites it.
    /// </summary>
    [SerializeField]
    private Integration.Record.TeamRecordType recType;

    [SerializeField]
    private UILabel label_RecordName = null;

    [SerializeField]
    private UILabel label_RecordValue = null;

    /// <summary>
    /// The cast has no range check. An int with no matching enum member hits no case in either
    /// switch, so the name label is cleared and the value label is left unchanged.
    /// </summary>
    public void SetType(int recType)
    {
        SetType((Integration.Record.TeamRecordType)recType);
    }

    public void SetType(Integration.Record.TeamRecordType recType)
    {
        this.recType = recType;
    }

    /// <summary>
    /// GetModeRecordInfo may return null; SetRecordValue checks for that.
    /// </summary>
    public void Apply(Integration.Record.SetInfo setInfo)
    {
        Apply(setInfo.GetModeRecordInfo());
    }

    public void Apply(Integration.Record.ModeRecordInfo recordInfo)
    {
        SetRecordName();
        SetRecordValue(recordInfo);
    }

    private void SetRecordName()
    {
        // Starting from an empty string means any type without a case clears the name label
        // instead of keeping old text.
        string value = string.Empty;

        switch (this.recType)
        {
            case Integration.Record.TeamRecordType.GameCount:
                value = Manage.Utility.GetString(900146);
                break;
            case Integration.Record.TeamRecordType.WinRate:
                value = Manage.Utility.GetString(900156);
                break;
            case Integration.Record.TeamRecordType.Win:
                value = Manage.Utility.GetString(900153);
                break;
            case Integration.Record.TeamRecordType.Lose:
                value = Manage.Utility.GetString(900154);
                break;
            case Integration.Record.TeamRecordType.Draw:
                value = Manage.Utility.GetString(900155);
                break;

            case Integration.Record.TeamRecordType.Runs:
                value = Manage.Utility.GetString(911071);
                break;
            case Integration.Record.TeamRecordType.AVG:
                value = Manage.Utility.GetString(900115);
                break;
            case Integration.Record.TeamRecordType.HIT:
                value = Manage.Utility.GetString(900114);
                break;
            case Integration.Record.TeamRecordType.Homerun:
                value = Manage.Utility.GetString(900106);
                break;
            case Integration.Record.TeamRecordType.StealSuccess:
                value = Manage.Utility.GetString(900112);
                break;
            // Pitcher
            case Integration.Record.TeamRecordType.ERA:
                value = Manage.Utility.GetString(900143);
                break;
            case Integration.Record.TeamRecordType.OBA:
                value = Manage.Utility.GetString(900136);
                break;
            case Integration.Record.TeamRecordType.WHIP:
                value = Manage.Utility.GetString(900137);
                break;
            case Integration.Record.TeamRecordType.PStrikeOut:
                value = Manage.Utility.GetString(900129);
                break;
            case Integration.Record.TeamRecordType.BSD:
                value = Manage.Utility.GetString(900134);
                break;
        }

        UIUtil.SetLabel(label_RecordName, value);
    }

    private void SetRecordValue(Integration.Record.ModeRecordInfo recordInfo)
    {
        // If recordInfo or its totalRecord is null, nothing is written, and the value label keeps
        // whatever text it showed before.
        if (null != recordInfo && null != recordInfo.totalRecord)
        {
            var otherRecord = recordInfo.otherRecord;
            var totalRecord = recordInfo.totalRecord;
            var bRecords = recordInfo.totalRecord.batterRecords;
            var pRecords = recordInfo.totalRecord.pitcherRecords;

            int gameCount = otherRecord.gameCount;
            // The guard tests both gameCount and rateCount, so a rateCount of 0 gives a rate of 0
            // rather than a division by zero.
            // Example: 6 wins over a rateCount of 10 shows "0.600".
            float winRate = (0 < gameCount && 0 < otherRecord.rateCount) ? (float)otherRecord.winCount / (float)otherRecord.rateCount : 0.0f;

            switch (this.recType)
            {
                // Runs are shown per game, dividing by gameCount rather than rateCount. Example:
                // 27 runs over 10 games gives "2.70".
                case Integration.Record.TeamRecordType.Runs:
                    int runs = bRecords.GetRecord(BatterRecord.Type.Runs);
                    UIUtil.SetLabel(label_RecordValue, this.GetAvgString(runs, otherRecord.gameCount));
                    break;
                case Integration.Record.TeamRecordType.GameCount:
                    // Plain counts go through GetMoneyText rather than ToString.
                    UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(gameCount));
                    break;
                case Integration.Record.TeamRecordType.WinRate:
                    UIUtil.SetLabel(label_RecordValue, winRate.ToString("0.000"));
                    break;
                case Integration.Record.TeamRecordType.Win:
                    UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(otherRecord.winCount));
                    break;
                case Integration.Record.TeamRecordType.Lose:
                    UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(otherRecord.loseCount));
                    break;
                case Integration.Record.TeamRecordType.Draw:
                    UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(otherRecord.drawCount));
                    break;

                case Integration.Record.TeamRecordType.AVG:
                    // AVG and OBA use three decimals; ERA and WHIP below use two.
                    UIUtil.SetLabel(label_RecordValue, bRecords.AVG.ToString("0.000"));
                    break;
                case Integration.Record.TeamRecordType.HIT:
                    UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(bRecords.HIT));
                    break;
                case Integration.Record.TeamRecordType.Homerun:
                    UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(bRecords.GetRecord(BatterRecord.Type.Homerun)));
                    break;
                case Integration.Record.TeamRecordType.StealSuccess:
                    UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(bRecords.GetRecord(BatterRecord.Type.StealSuccess)));
                    break;
                // Pitcher
                case Integration.Record.TeamRecordType.ERA:
                    UIUtil.SetLabel(label_RecordValue, pRecords.ERA.ToString("0.00"));
                    break;
                case Integration.Record.TeamRecordType.OBA:
                    UIUtil.SetLabel(label_RecordValue, pRecords.OBA.ToString("0.000"));
                    break;
                case Integration.Record.TeamRecordType.WHIP:
                    UIUtil.SetLabel(label_RecordValue, pRecords.WHIP.ToString("0.00"));
                    break;
                case Integration.Record.TeamRecordType.PStrikeOut:
                    UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(pRecords.GetRecord(PitcherRecord.Type.PStrikeOut)));
                    break;
                case Integration.Record.TeamRecordType.BSD:
                    UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(pRecords.BSD));
                    break;
            }
        }
    }

    /// <summary>
    /// GetAvgString divides value by count as floats and formats the result to two decimals.
    /// Example: 7 over 4 gives "1.75". A count of zero or less returns "0.00" and never divides.
    /// </summary>
    private string GetAvgString(int value, int count)
    {
        if (0 < count)
        {
            return ((float)value / (float)count).ToString("0.00");
        }

        return "0.00";
    }
}
