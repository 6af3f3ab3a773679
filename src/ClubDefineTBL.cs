/*
 * Holds eighteen club constants read from the first line of ClubDefineTBL, one float per column,
 * indexed by the ClubDefine enum. GetData returns a constant by enum value, or returns 0 and logs
 * an error when the value is past the end of the array.
 */
using UnityEngine;

public class ClubDefineTBL : Singleton<ClubDefineTBL>, ITable
{
    private float[] data;

    public ClubDefineTBL()
    {
        // Fixed at eighteen slots; any slot that is not loaded reads as 0.
        data = new float[18];
    }

    public override string ToString()
    {
        return string.Format("ClubDefineTBL({0})", data.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ClubDefineTBL");
    }

    /// <summary>
    /// Nothing is cleared, so values stay readable after Destroy, and a reload overwrites them slot
    /// by slot.
    /// </summary>
    public void Destroy()
    {
    }

    bool LoadData(string path, string file)
    {
        TableReader T = new TableReader();

        if (!T.Open(path, file, false))
            return false;

        // Only the first line is read. Column i goes to slot i, and columns from index 18 onward
        // are logged and dropped.
        if(T.ReadLine(out string[] dataArray))
        {
            for(int i = 0; i < dataArray.Length; ++ i)
            {
                if(!AddData(i, float.Parse(dataArray[i], System.Globalization.CultureInfo.InvariantCulture)))
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (ClubDefine)i);
                }
            }
        }

        T.Close();

        return true;
    }

    bool AddData(int index, float value)
    {
        if(0 <= index && index < data.Length)
        {
            data[index] = value;
            return true;
        }

        return false;
    }

    public static float GetData(ClubDefine type)
    {
        if(Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Inst.ToString(), type);
            return 0.0f;
        }

        return Inst.data[(int)type];
    }
}
