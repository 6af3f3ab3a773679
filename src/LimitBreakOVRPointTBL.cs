/*
 * Loads rows of material kind, overall-difference range and added point from the TBL table into
 * the singleton's list. GetData computes the material's overall minus the target's and returns the
 * first row of that material kind whose inclusive range holds the difference, or null when none
 * does. GetPerent turns a row's point into a percentage.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitBreakOVRPointData
{
    #region 변수
    public int materialKind;
    public int ovrMin;
    public int ovrMax;
    public int addPoint;
    #endregion // 변수

    #region 반환
    /// <summary>
    /// 초월 포인트 확률
    /// </summary>
    /// <returns></returns>
    public float GetPerent()
    {
        // An addPoint of 100000000 yields 100, so 12000000 gives 0.12 * 100 = 12.
        return addPoint / 100000000f * 100;
    }
    #endregion // 반환
}

public class LimitBreakOVRPointTBL : Singleton<LimitBreakOVRPointTBL>, ITable
{
    #region 변수

    private List<LimitBreakOVRPointData> lstData;

    #endregion // 변수

    #region 함수

    public LimitBreakOVRPointTBL()
    {
        this.lstData = new List<LimitBreakOVRPointData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(LimitBreakOVRPointTBL).ToString(), this.lstData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(LimitBreakOVRPointTBL).Name);
    }
    public void Destroy() { this.lstData.Clear(); }

    #endregion // ITable

    #region 추가 함수

    /// <summary>
    /// A second call appends another set of rows instead of replacing the first.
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
            LimitBreakOVRPointData data = new LimitBreakOVRPointData();
            int Id = 0;
            data.materialKind = int.Parse(elements[Id++]);
            data.ovrMin = int.Parse(elements[Id++]);
            data.ovrMax = int.Parse(elements[Id++]);
            data.addPoint = int.Parse(elements[Id++]);
            lstData.Add(data);
        }
        tableReader.Close();

        return true;
    }

    #endregion // 추가 함수
    /// <summary>
    /// 타입과 조합된 오버롤이 있는지 확인
    /// </summary>
    /// <param name="materialKind"></param>
    /// <param name="targetOvr"></param>
    /// <param name="materialOvr"></param>
    /// <returns></returns>
    public static LimitBreakOVRPointData GetData(int materialKind, int targetOvr, int materialOvr)
    {
        // Example: target 90 and material 88 give -2, which only a row with ovrMin at or below -2
        // can match.
        int ovrValue = materialOvr - targetOvr;

        for (int i = 0; i < Singleton<LimitBreakOVRPointTBL>.Inst.lstData.Count; ++i)
        {
            LimitBreakOVRPointData temp = Singleton<LimitBreakOVRPointTBL>.Inst.lstData[i];

            // Bounds are inclusive and rows are tried in file order.
            if (temp.materialKind == materialKind && temp.ovrMin <= ovrValue && ovrValue <= temp.ovrMax)
            {
                return temp;
            }
        }

        return null;
    }
}
