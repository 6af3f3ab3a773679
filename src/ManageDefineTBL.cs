/*
 * Reads float settings from the TBL table into four slots indexed by ManageDefineType, where
 * column i fills slot i, and returns them by type. Every line is read, so a later line overwrites
 * the values of an earlier one.
 */
using UnityEngine;

public class ManageDefineTBL : Singleton<ManageDefineTBL>, ITable
{
    #region 변수
    private float[] data;
    #endregion // 변수

    #region 함수

    public ManageDefineTBL()
    {
        // Four slots; Destroy swaps in a fresh zeroed array of the same size.
        this.data = new float[4];
    }

    public string ToString() { return string.Format("{0}({1})", typeof(ManageDefineTBL).ToString(), this.data.Length); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(ManageDefineTBL).Name);
    }

    public void Destroy() { this.data = new float[4]; }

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
            for (int i = 0; i < elements.Length; ++i)
            {
                // Parsed with the invariant culture, so the decimal separator is '.' whatever the
                // device locale; columns past the fourth are logged and skipped.
                if (!AddData(i, float.Parse(elements[i], System.Globalization.CultureInfo.InvariantCulture)))
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (ManageDefineType)i);
            }
        }
        tableReader.Close();

        return true;
    }

    private bool AddData(int index, float value)
    {
        if (0 <= index && index < this.data.Length)
        {
            this.data[index] = value;
            return true;
        }

        return false;
    }

    #endregion // 추가 함수
    /// <summary>
    /// ManageDefineType 타입에 맞는 데이터 가져옴
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static float GetData(ManageDefineType type)
    {
        // An index past the four slots logs an error and returns 0.0f.
        if (Singleton<ManageDefineTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<ManageDefineTBL>.Inst.ToString(), type);
            return 0.0f;
        }

        return Singleton<ManageDefineTBL>.Inst.data[(int)type];
    }
}
