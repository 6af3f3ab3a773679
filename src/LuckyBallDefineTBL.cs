/*
 * Reads a single row of integer settings from the TBL table into a fixed array of sixteen slots,
 * where column i fills slot i, and serves them by LuckyBallDefine index. GetData returns 0 and
 * logs an error for an index past the array.
 */
using UnityEngine;

public class LuckyBallDefineTBL : Singleton<LuckyBallDefineTBL>, ITable
{
    #region 변수
    private int[] data;
    #endregion // 변수

    #region 함수

    public LuckyBallDefineTBL()
    {
        // Sixteen slots; a slot with no column in the file stays 0.
        this.data = new int[16];
    }

    public string ToString() { return string.Format("{0}({1})", typeof(LuckyBallDefineTBL).Name, this.data.Length); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(LuckyBallDefineTBL).Name);
    }
    public void Destroy()
    {
    }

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
        // Only the first line is read; any further lines are ignored.
        if (tableReader.ReadLine(out elements))
        {
            for (int i = 0; i < elements.Length; ++i)
            {
                // Columns beyond the sixteenth fail AddData and are logged by their
                // LuckyBallDefine cast, while loading continues.
                if (!AddData(i, int.Parse(elements[i])))
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (LuckyBallDefine)i);
            }
        }
        tableReader.Close();

        return true;
    }

    private bool AddData(int index, int value)
    {
        if (0 <= index && index < data.Length)
        {
            this.data[index] = value;
            return true;
        }

        return false;
    }

    #endregion // 추가 함수

    public static int GetData(LuckyBallDefine type)
    {
        if (Singleton<LuckyBallDefineTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<LuckyBallDefineTBL>.Inst.ToString(), type);
            return 0;
        }

        return Singleton<LuckyBallDefineTBL>.Inst.data[(int)type];
    }
}
