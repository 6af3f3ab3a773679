/*
 * Writes the caption for one versus statistic into a label. The caller sets recordType, and Apply
 * then looks up that caption through Manage.Utility.GetString by a numeric string ID. A null label
 * is skipped, and a record type without a case gets "-".
 */
using UnityEngine;

[System.Serializable]
public class RateInfoNameUI
{
    public Versus.eModeRecordType   recordType;
    public UILabel                  label_RecordName;

    #region public void output
    public void Apply()
    {
        SetRecordName();
    }

    public void SetRecordType(Versus.eModeRecordType type)
    {
        recordType = type;
    }
    #endregion

    #region output method
    private void SetRecordName()
    {
        if (null != label_RecordName)
        {
            UIUtil.SetLabel(label_RecordName, GetRecordName(), null);
        }
    }

    /// <summary>
    /// Each case maps one record type to its own string ID. The cases cover the same nine types as
    /// the VersusRateInfo switch in RateInfoItemUI, and any other type returns "-".
    /// </summary>
    string GetRecordName()
    {
        switch (recordType)
        {
            case Versus.eModeRecordType.RankPoint:         return Manage.Utility.GetString(913013);
            case Versus.eModeRecordType.NowRank:           return Manage.Utility.GetString(913014);
            case Versus.eModeRecordType.PrevRank:          return Manage.Utility.GetString(913015);
            case Versus.eModeRecordType.Win:               return Manage.Utility.GetString(913016);
            case Versus.eModeRecordType.Lose:              return Manage.Utility.GetString(913017);
            case Versus.eModeRecordType.Draw:              return Manage.Utility.GetString(913018);
            case Versus.eModeRecordType.Rate:              return Manage.Utility.GetString(913019);
            case Versus.eModeRecordType.NowSuccessiveCount:return Manage.Utility.GetString(913020);
            case Versus.eModeRecordType.MaxSuccessiveCoun: return Manage.Utility.GetString(913021);
        }

        return "-";
    }
    #endregion
}
