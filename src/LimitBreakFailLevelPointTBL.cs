/*
 * Loads rows of material kind, inclusive card level range and fail point from the TBL table.
 * GetData returns the first row whose kind matches and whose range holds a given level. Initialize
 * must have filled the singleton's list before GetData is called, and a miss returns null without
 * logging.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FailLevelPointData
{
    #region 변수
    public int materialKind;
    public int cardMinLevel;
    public int cardMaxLevel;
    public int failPoint;
    #endregion // 변수
}

public class LimitBreakFailLevelPointTBL : Singleton<LimitBreakFailLevelPointTBL>, ITable
{
    #region 변수

    private List<FailLevelPointData> lstData;

    #endregion // 변수

    #region 함수

    public LimitBreakFailLevelPointTBL()
    {
        this.lstData = new List<FailLevelPointData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(LimitBreakFailLevelPointTBL).ToString(), this.lstData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(LimitBreakFailLevelPointTBL).Name);
    }
    public void Destroy() { this.lstData.Clear(); }

    #endregion // ITable

    #region 추가 함수

    /// <summary>
    /// Calling this again appends rows to those already loaded rather than replacing them.
    /// </summary>
    public bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
        {
            return false;
        }

        string[] elements;
        while (tableReader.ReadLine(out elements))
        {
            FailLevelPointData data = new FailLevelPointData();
            int Id = 0;
            // Four integer columns per row in this order; int.Parse throws on a bad cell.
            data.materialKind = int.Parse(elements[Id++]);
            data.cardMinLevel = int.Parse(elements[Id++]);
            data.cardMaxLevel = int.Parse(elements[Id++]);
            data.failPoint = int.Parse(elements[Id++]);
            lstData.Add(data);
        }
        tableReader.Close();

        return true;
    }

    #endregion // 추가 함수

    public static FailLevelPointData GetData(int materialKind, int level)
    {
        for (int i = 0; i < Singleton<LimitBreakFailLevelPointTBL>.Inst.lstData.Count; ++i)
        {
            FailLevelPointData temp = Singleton<LimitBreakFailLevelPointTBL>.Inst.lstData[i];

            // Example: a row with kind 2 and levels 10 to 19 matches kind 2 at level 10 or 19 but
            // not 20; overlapping rows resolve to the earliest.
            if (temp.materialKind == materialKind &&
                (temp.cardMinLevel <= level && level <= temp.cardMaxLevel))
            {
                return temp;
            }
        }

        return null;
    }
}
