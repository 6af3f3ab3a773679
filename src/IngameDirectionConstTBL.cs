/*
 * Holds a fixed two-slot array of integer constants read from the first row of the
 * "IngameDirectionConstTBL" table and returns them by enum value. Column n fills the slot for
 * eIngameDirectionConst value n.
 */
using UnityEngine;

/// <summary> 홈런 관련 각종 상수값 테이블 </summary>
public class IngameDirectionConstTBL : Singleton<IngameDirectionConstTBL>, ITable
{
    int[] data;
    public IngameDirectionConstTBL()
    {
        data = new int [2];
    }

    public string ToString() { return string.Format("HomerunDefineTBL({0})", data.Length); }

    public bool Initialize()
    {
        return LoadData("TBL", "IngameDirectionConstTBL");
    }

    public void Destroy()
    {
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] lines;
        // Only the first row is read; later rows are ignored.
        if (reader.ReadLine(out lines))
        {
            for (int loop = 0; loop < lines.Length; ++loop)
            {
                // A column beyond the array's two slots makes AddData return false, which is
                // logged, and loading still reports success.
                if (!AddData(loop, int.Parse(lines[loop])))
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", Singleton<IngameDirectionConstTBL>.Inst.ToString(), (eIngameDirectionConst)loop);
                }
            }
        }
        reader.Close();

        return true;
    }

    bool AddData(int index, int value)
    {
        if( 0 <= index && index < data.Length )
        {
            data[index] = value;
            return true;
        }
        return false;
    }

    public static int GetData(eIngameDirectionConst type)
    {
        // An enum value at or past the array length logs an error and returns 0 instead of
        // indexing.
        if (Singleton<IngameDirectionConstTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<IngameDirectionConstTBL>.Inst.ToString(), type);
            return 0;
        }
        return Singleton<IngameDirectionConstTBL>.Inst.data[(int)type];
    }

}
