/*
 * Renders one versus statistic into a label. The caller sets recordType first and then calls one
 * of the two Apply overloads. Each overload picks the field that matches recordType from either a
 * VersusRateInfo or a VsModeRankInfo and writes it as text. Counts, points and ranks go through
 * Manage.Utility.GetMoneyText, the win rate is formatted with two decimals, and a record type
 * without a matching case shows "-".
 */
using UnityEngine;

[System.Serializable]
public class RateInfoItemUI
{
    /// <summary>
    /// Chooses which field GetRecordValue reads; Apply uses whatever value is set at call time, so
    /// SetRecordType must run before Apply.
    /// </summary>
    public Versus.eModeRecordType   recordType;
    public UILabel                  label_Record;
	
    #region public void output
    public void SetRecordType(Versus.eModeRecordType type)
    {
        recordType = type;
    }

    public void Apply(VersusRateInfo rateInfo)
    {
        SetValue(rateInfo);
    }

    /// <summary>
    /// A null rank info still writes a placeholder instead of "-": "0.00" when recordType is Rate
    /// and "0" for every other type.
    /// </summary>
    public void Apply(VsModeRankInfo vsRankInfo)
    {
        if (null != label_Record)
        {
            if (vsRankInfo != null)
            {
                UIUtil.SetLabel(label_Record, GetRecordValue(vsRankInfo), null);
            }
            else
            {
                UIUtil.SetLabel(label_Record, (recordType == Versus.eModeRecordType.Rate ? "0.00" : "0"), null);
            }
        }
    }
    #endregion

    #region output method
    private void SetValue(VersusRateInfo rateInfo)
    {
        if (null != label_Record)
        {
            UIUtil.SetLabel(label_Record, GetRecordValue(rateInfo), null);
        }
    }

    /// <summary>
    /// rateInfo is dereferenced for each listed type without a null check; only an unlisted type
    /// returns "-" without reading it.
    /// </summary>
    private string GetRecordValue(VersusRateInfo rateInfo)
    {
        switch (recordType)
        {
            case Versus.eModeRecordType.RankPoint:         return Manage.Utility.GetMoneyText(rateInfo.currSeasonCurrPoint, false);
            case Versus.eModeRecordType.NowRank:           return Manage.Utility.GetMoneyText(rateInfo.currRankUser, false);
            case Versus.eModeRecordType.PrevRank:          return Manage.Utility.GetMoneyText(rateInfo.prevRankUser, false);
            case Versus.eModeRecordType.Win:               return Manage.Utility.GetMoneyText(rateInfo.nWinCount, false);
            case Versus.eModeRecordType.Lose:              return Manage.Utility.GetMoneyText(rateInfo.nLoseCount, false);
            case Versus.eModeRecordType.Draw:              return Manage.Utility.GetMoneyText(rateInfo.nDrawCount, false);
            // The "0.00" format rounds to two decimals, so a winRate of 0.6667 shows as "0.67" and
            // 1 shows as "1.00".
            case Versus.eModeRecordType.Rate:              return rateInfo.winRate.ToString("0.00");
            case Versus.eModeRecordType.NowSuccessiveCount:return Manage.Utility.GetMoneyText(rateInfo.nNowSuccessiveCount, false);
            case Versus.eModeRecordType.MaxSuccessiveCoun: return Manage.Utility.GetMoneyText(rateInfo.nMaxSuccessiveCount, false);
        }

        return "-";
    }

    private void SetValue(VsModeRankInfo rateInfo)
    {
        if (null != label_Record)
        {
            UIUtil.SetLabel(label_Record, GetRecordValue(rateInfo), null);
        }
    }

    /// <summary>
    /// This switch has no NowRank or NowSuccessiveCount case, so those types show "-" for a
    /// VsModeRankInfo. Here PrevRank reads lastRanking and MaxSuccessiveCoun reads maxWinContinue.
    /// </summary>
    private string GetRecordValue(VsModeRankInfo rateInfo)
    {
        switch (recordType)
        {
            case Versus.eModeRecordType.RankPoint:          return Manage.Utility.GetMoneyText(rateInfo.rankPoint, false);
            case Versus.eModeRecordType.PrevRank:           return Manage.Utility.GetMoneyText(rateInfo.lastRanking, false);
            case Versus.eModeRecordType.Win:                return Manage.Utility.GetMoneyText(rateInfo.winCount, false);
            case Versus.eModeRecordType.Lose:               return Manage.Utility.GetMoneyText(rateInfo.loseCount, false);
            case Versus.eModeRecordType.Draw:               return Manage.Utility.GetMoneyText(rateInfo.drawCount, false);
            case Versus.eModeRecordType.Rate:               return rateInfo.winRate.ToString("0.00");
            case Versus.eModeRecordType.MaxSuccessiveCoun:  return Manage.Utility.GetMoneyText(rateInfo.maxWinContinue, false);
        }

        return "-";
    }
    #endregion
}
