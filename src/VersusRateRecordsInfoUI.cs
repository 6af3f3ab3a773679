/*
 * Shows versus-mode record rows for the action and simulation modes, plus a column of row names.
 * Init assigns a record type to each row index in a fixed order. Each Apply overload then hands
 * the same data to every row of a mode and refreshes the names. The data arrives either as two
 * VersusRateInfo values or as the per-mode VsModeRankInfo taken from a UserVsRankInfo.
 */
using System;
using UnityEngine;

public class VersusRateRecordsInfoUI : UIBase
{
    [SerializeField]
    private RateInfoItemUI[] uiActionRateInfos = null;
    [SerializeField]
    private RateInfoItemUI[] uiSimulRateInfos = null;
    [SerializeField]
    private RateInfoNameUI[] uiRateInfoNames = null;

    // ===========================================================

    // ==============================
    // パブリックメソッド
    // ==============================

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Index 0 gets RankPoint, and the list ends with PrevRank at index 6. The serialized rows
        // must follow this order. An array with fewer than seven entries leaves the later types
        // unset, and extra rows beyond seven get no type from Init.
        int index = 0;
        SetRateRecordType(index++, Versus.eModeRecordType.RankPoint);
        SetRateRecordType(index++, Versus.eModeRecordType.Win);
        SetRateRecordType(index++, Versus.eModeRecordType.Lose);
        SetRateRecordType(index++, Versus.eModeRecordType.Draw);
        SetRateRecordType(index++, Versus.eModeRecordType.Rate);
        SetRateRecordType(index++, Versus.eModeRecordType.MaxSuccessiveCoun);
        SetRateRecordType(index++, Versus.eModeRecordType.PrevRank);
    }

    /// <summary>
    /// 表示を更新
    /// </summary>
    public void Apply(VersusRateInfo actionRateInfo, VersusRateInfo simulRateInfo)
    {
        // Each mode updates independently, so a null info for one mode leaves only that mode's
        // rows as they were.
        SetActionRateInfos(actionRateInfo);
        SetSimulRateInfos(simulRateInfo);

        SetRateInfoNames();
    }

    public void Apply(UserVsRankInfo userVsRank)
    {
        // Takes the Action and Simulation entries from the user's rank info. A null entry leaves
        // that mode's rows unchanged.
        SetActionRateInfos(userVsRank.GetModeRankInfo(Versus.eModeType.Action));
        SetSimulRateInfos(userVsRank.GetModeRankInfo(Versus.eModeType.Simulation));
        SetRateInfoNames();
    }

    /// <summary>
    /// 成績情報タイプを設定
    /// </summary>
    public void SetRateRecordType(int index, Versus.eModeRecordType type)
    {
        // The three arrays are checked separately, so a missing or short array skips only its own
        // column.
        if (uiActionRateInfos != null && index < uiActionRateInfos.Length)
        {
            uiActionRateInfos[index].SetRecordType(type);
        }
        if (uiSimulRateInfos != null && index < uiSimulRateInfos.Length)
        {
            uiSimulRateInfos[index].SetRecordType(type);
        }
        if (uiRateInfoNames != null && index < uiRateInfoNames.Length)
        {
            uiRateInfoNames[index].SetRecordType(type);
        }
    }

    // ==============================
    // プライベートメソッド
    // ==============================

    /// <summary>
    /// 表示を更新
    /// </summary>
    private void SetActionRateInfos(VersusRateInfo rateInfo)
    {
        // Null data or an unset row array leaves the current display as it is.
        if (rateInfo == null || uiActionRateInfos == null) return;
        foreach (RateInfoItemUI rateItem in uiActionRateInfos)
        {
            rateItem.Apply(rateInfo);
        }
    }

    /// <summary>
    /// 表示を更新
    /// </summary>
    private void SetSimulRateInfos(VersusRateInfo rateInfo)
    {
        if (rateInfo == null || uiSimulRateInfos == null) return;
        foreach (RateInfoItemUI rateItem in uiSimulRateInfos)
        {
            rateItem.Apply(rateInfo);
        }
    }

    /// <summary>
    /// 表示を更新
    /// </summary>
    private void SetActionRateInfos(VsModeRankInfo rateInfo)
    {
        // Chosen over the VersusRateInfo overload by the argument's static type, and it follows
        // the same null rule.
        if (rateInfo == null || uiActionRateInfos == null) return;
        foreach (RateInfoItemUI rateItem in uiActionRateInfos)
        {
            rateItem.Apply(rateInfo);
        }
    }

    /// <summary>
    /// 表示を更新
    /// </summary>
    private void SetSimulRateInfos(VsModeRankInfo rateInfo)
    {
        if (rateInfo == null || uiSimulRateInfos == null) return;
        foreach (RateInfoItemUI rateItem in uiSimulRateInfos)
        {
            rateItem.Apply(rateInfo);
        }
    }

    /// <summary>
    /// 名前を更新
    /// </summary>
    private void SetRateInfoNames()
    {
        // Both Apply overloads call this after updating the mode rows. A missing names array is
        // skipped.
        if (uiRateInfoNames != null)
        {
            foreach (RateInfoNameUI uiName in uiRateInfoNames)
            {
                uiName.Apply();
            }
        }
    }

    // ===========================================================

}
