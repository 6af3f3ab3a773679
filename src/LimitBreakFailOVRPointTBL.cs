/*
 * Loads rows of material kind, overall-difference range and fail point from the TBL table. GetData
 * turns the target and material overalls into one difference and returns the first row of the
 * material kind whose inclusive range holds it, or null. The singleton must be initialized first,
 * since the lookup reads its list directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FailOVRPointData
{
    #region 변수
    public int materialKind;
    public int ovrMin;
    public int ovrMax;
    public int failPoint;
    #endregion // 변수
}

public class LimitBreakFailOVRPointTBL : Singleton<LimitBreakFailOVRPointTBL>, ITable
{
    #region 변수

    private List<FailOVRPointData> lstData;

    #endregion // 변수

    #region 함수

    public LimitBreakFailOVRPointTBL()
    {
        this.lstData = new List<FailOVRPointData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(LimitBreakFailOVRPointTBL).ToString(), this.lstData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(LimitBreakFailOVRPointTBL).Name);
    }
    public void Destroy() { this.lstData.Clear(); }

    #endregion // ITable

    #region 추가 함수

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
        {
            return false;
        }

        string[] elements;
        while (tableReader.ReadLine(out elements))
        {
            FailOVRPointData data = new FailOVRPointData();
            int Id = 0;
            // Four integer columns per row; a missing or non-numeric cell makes the load throw.
            data.materialKind = int.Parse(elements[Id++]);
            data.ovrMin = int.Parse(elements[Id++]);
            data.ovrMax = int.Parse(elements[Id++]);
            data.failPoint = int.Parse(elements[Id++]);
            lstData.Add(data);
        }
        tableReader.Close();

        return true;
    }

    #endregion // 추가 함수

    public static FailOVRPointData GetData(int materialKind, int targetOvr, int materialOvr)
    {
        // Material minus target: target 80 and material 85 give 5, while a weaker material gives a
        // negative value that only rows whose range reaches below zero can match.
        int ovrValue = materialOvr - targetOvr;

        for (int i = 0; i < Singleton<LimitBreakFailOVRPointTBL>.Inst.lstData.Count; ++i)
        {
            FailOVRPointData temp = Singleton<LimitBreakFailOVRPointTBL>.Inst.lstData[i];

            // Both bounds are inclusive; the earliest matching row wins when ranges overlap.
            if (temp.materialKind == materialKind &&
                (temp.ovrMin <= ovrValue && ovrValue <= temp.ovrMax))
            {
                return temp;
            }
        }

        return null;
    }
}
