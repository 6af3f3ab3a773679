/*
 * Holds, per target kind, material kind and break value, a row of thirteen per-enchant values read
 * from the TBL table, and returns the value for a material's enchant level. GetKeepPoint goes
 * through GetData, which searches the singleton's list by exact match on all three keys and logs
 * an error when none is found. The row then maps enchant n to slot n-1. GetKeepPoint returns -1
 * both for a missing row and for an out-of-range enchant, while GetRateByEnchant reports
 * out-of-range as 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class FailEnchantPointData
{
    #region 변수
    public int targetKind;
    public int materialKind;
    public int breakValue;
    /// <summary>
    /// LoadData fills exactly this many columns per row, so changing the size changes how many
    /// cells each row must have.
    /// </summary>
    public int[] matEnchantValue = new int[13];
    #endregion // 변수

    #region 함수
    /// <summary>
    /// materialEnchant n reads slot n-1, as GetRateByEnchant does, so 13 reads slot 12. Values past
    /// the last slot, and zero or negative input, return -1.
    /// </summary>
    public int GetEnchantValue(int materialEnchant)
    {
        if (0 < materialEnchant)
        {
            int index = materialEnchant - 1;

            if (0 <= index && index < matEnchantValue.Length)
                return matEnchantValue[index];
        }

        return -1;
    }
    #endregion // 함수

    #region 함수
    /// <summary>
    /// 인챈트에 해당하는 값을 가져옵니다.
    /// </summary>
    /// <param name="enchant"> 가져올 인챈트 값입니다. </param>
    /// <returns> 가져온 값을 반환합니다. </returns>
    public int GetRateByEnchant(int enchant)
    {
        // Uses the same slot mapping as GetEnchantValue, but any miss returns 0 rather than -1, so
        // a stored 0 and a miss look the same to the caller.
        int index = enchant - 1;

        if (    matEnchantValue != null &&
                0 < matEnchantValue.Length &&
                0 <= index && index < matEnchantValue.Length)
            return matEnchantValue[index];

        return 0;
    }

    public int GetEnchant(int enchant)
    {
        // Passes straight through, so it shares GetRateByEnchant's 0-on-miss result.
        return GetRateByEnchant(enchant);
    }
    #endregion // 함수

}

public class LimitBreakFailEnchantPointTBL : Singleton<LimitBreakFailEnchantPointTBL>, ITable
{
    #region 변수

    private List<FailEnchantPointData> lstData;

    #endregion // 변수

    #region 함수

    public LimitBreakFailEnchantPointTBL()
    {
        this.lstData = new List<FailEnchantPointData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(LimitBreakFailEnchantPointTBL).ToString(), this.lstData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(LimitBreakFailEnchantPointTBL).Name);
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
            FailEnchantPointData data = new FailEnchantPointData();
            int Id = 0;
            data.targetKind = int.Parse(elements[Id++]);
            data.materialKind = int.Parse(elements[Id++]);
            data.breakValue = int.Parse(elements[Id++]);

            // Reads columns 3 to 15, giving each row 16 cells in total; a shorter row throws while
            // indexing.
            for (int i = 0; i < data.matEnchantValue.Length; ++i)
                data.matEnchantValue[i] = int.Parse(elements[Id++]);

            lstData.Add(data);
        }
        tableReader.Close();

        return true;
    }

    private bool TryGetData(int targetKind, int materialKind, int breakValue, out FailEnchantPointData data)
    {
        for (int i = 0; i < this.lstData.Count; ++i)
        {
            FailEnchantPointData temp = lstData[i];

            // All three keys must match exactly; the first matching row in file order is returned.
            if (temp.targetKind == targetKind && temp.breakValue == breakValue && temp.materialKind == materialKind)
            {
                data = temp;
                return true;
            }
        }

        data = null;
        return false;
    }

    #endregion // 추가 함수

    public static int GetKeepPoint(int targetKind, int materialKind, int breakValue, int matEnchantValue)
    {
        FailEnchantPointData data = GetData(targetKind, materialKind, breakValue);

        // Example: enchant 4 on a found row returns matEnchantValue[3]; enchant 14 or 0 returns
        // -1.
        if (data != null)
            return data.GetEnchantValue(matEnchantValue);

        return -1;
    }

    public static FailEnchantPointData GetData(int targetKind, int materialKind, int breakValue)
    {
        FailEnchantPointData data = null;

        if (!Singleton<LimitBreakFailEnchantPointTBL>.Inst.TryGetData(targetKind, materialKind, breakValue, out data))
        {
            // Logs the three keys but still hands null back to the caller.
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2} / {3}) is not exists!", Singleton<LimitBreakFailEnchantPointTBL>.Inst.ToString(), targetKind, materialKind, breakValue);
        }

        return data;
    }
}
