using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One awakening chance row keyed by target kind, target enchant and material kind, with four
/// chance slots.
/// </summary>
public class AwakenPerData
{
    #region 변수
    public int targetKind;
    public int targetEnchant;
    public long glodCost;
    public long cashCost;
    public int materialKind;
    public double[] awakenPerValues = new double[4];
    #endregion // 변수

    #region 함수
    /// <summary>
    /// Only the last decimal digit selects the slot, and only 1 to 3 can be reached because 0 is
    /// excluded. For example 12 reads slot 2, while 15 gives digit 5, which is past the four slots,
    /// and returns -1. Zero or negative input also returns -1.
    /// </summary>
    public double GetPerValue(int materialEnchant)
    {
        if (0 < materialEnchant)
        {
            int index = materialEnchant % 10;

            if (0 <= index && index < awakenPerValues.Length)
                return awakenPerValues[index];
        }

        return -1.0;
    }
    #endregion // 함수
}

public class ManageAwakenPerTBL : Singleton<ManageAwakenPerTBL>, ITable
{
    #region 변수

    private List<AwakenPerData> lstData;

    #endregion // 변수

    #region 함수

    public ManageAwakenPerTBL()
    {
        this.lstData = new List<AwakenPerData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(ManageAwakenPerTBL).ToString(), this.lstData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(ManageAwakenPerTBL).Name);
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
            AwakenPerData data = new AwakenPerData();

            int Id = 0;

            data.targetKind = int.Parse(elements[Id++]);

            data.targetEnchant = int.Parse(elements[Id++]);

            data.glodCost = long.Parse(elements[Id++]);

            data.cashCost = long.Parse(elements[Id++]);

            data.materialKind = int.Parse(elements[Id++]);

            // Chances are converted to percent while loading: 50,000,000 is stored as 50.0.
            // GetPerValue therefore returns percent, not the raw file value.
            for (int i = 0; i < data.awakenPerValues.Length; ++i)
                data.awakenPerValues[i] = (double.Parse(elements[Id++], System.Globalization.CultureInfo.InvariantCulture) / 100000000.0 * 100.0);

            lstData.Add(data);
        }

        tableReader.Close();

        return true;
    }

    /// <summary>
    /// Exact match on all three keys; the first match in file order wins.
    /// </summary>
    private bool TryGetData(int targetKind, int targetEnchant, int materialKind, out AwakenPerData data)
    {
        for (int i = 0; i < lstData.Count; ++i)
        {
            AwakenPerData temp = lstData[i];

            if (    temp.targetKind == targetKind &&
                    temp.targetEnchant == targetEnchant &&
                    temp.materialKind == materialKind)
            {
                data = temp;
                return true;
            }
        }

        data = null;
        return false;
    }

    #endregion // 추가 함수

    /// <summary>
    /// 타겟의 종류, 타겟의 인챈트 와 소비되는 재료의 종류와 소비되는 재료의 인챈트를 참조하여 각성 확률 수치를 반환합니다.
    /// </summary>
    /// <param name="targetKind"> 타겟의 종류 값입니다. </param>
    /// <param name="targetEnchant"> 타겟의 인챈트 값입니다. </param>
    /// <param name="materialKind"> 소비되는 재료의 종류 값입니다. </param>
    /// <param name="materialEnchant"> 소비되는 재료의 인챈트 값입니다. </param>
    /// <returns> 검색된 데이터의 각성 확률 값을 반환합니다. </returns>
    public static double GetData(int targetKind, int targetEnchant, int materialKind, int materialEnchant)
    {
        AwakenPerData data = GetData(targetKind, targetEnchant, materialKind);

        if (data != null)
            return data.GetPerValue(materialEnchant);

        return -1.0;
    }

    /// <summary>
    /// 타겟의 종류, 타겟의 인챈트와 소비되는 재료의 종류를 참조하여 각성 확률 데이터를 반환합니다.
    /// </summary>
    /// <param name="targetKind"> 타겟의 종류 값입니다. </param>
    /// <param name="targetEnchant"> 타겟의 인챈트 값입니다. </param>
    /// <param name="materialKind"> 소비되는 재료의 종류 값입니다. </param>
    /// <returns> 검색된 각성 확률 데이터를 반환합니다. </returns>
    public static AwakenPerData GetData(int targetKind, int targetEnchant, int materialKind)
    {
        AwakenPerData data = null;

        if (!Singleton<ManageAwakenPerTBL>.Inst.TryGetData(targetKind, targetEnchant, materialKind, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2} / {3}) is not exists!", Singleton<ManageAwakenPerTBL>.Inst.ToString(), targetKind, targetEnchant, materialKind);
        }

        return data;
    }
}
