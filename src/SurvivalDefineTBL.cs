/*
 * Holds ten integer survival settings read from the first row of TBL/SurvivalDefineTBL and looked
 * up by SurvivalDefineData value. LoadData parses each column into the slot of the same index, and
 * GetData reads a slot back, returning 0 with an error log when the value is past the end. Destroy
 * leaves the values in place.
 */
using UnityEngine;

//====================================================================================================
// Summary   : 서바이벌 정의 TBL
//====================================================================================================
public class SurvivalDefineTBL : Singleton<SurvivalDefineTBL>, ITable
{
    //------------------------------------------------------------------------
    // Variable
    //------------------------------------------------------------------------
    private int[] data;

    public SurvivalDefineTBL()
    {
        // Ten slots; any slot the table does not fill reads as 0.
        data = new int[10];
    }

    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("SurvivalDefineTBL({0})", data.Length);
    }

    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "SurvivalDefineTBL");
    }

    public void Destroy()
    {
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, file))
            return false;

        string[] dataArray;
        // Only the first row is read; any further rows are ignored.
        if (tr.ReadLine(out dataArray))
        {
            for (int i = 0; i < dataArray.Length; i++)
            {
                // A column at index 10 or beyond is logged and skipped while loading carries on
                // and still returns true; a non-numeric cell makes int.Parse throw.
                if (false == AddData(i, int.Parse(dataArray[i])))
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", this.ToString(), (SurvivalDefineData)i);
            }
        }
        tr.Close();
        return true;
    }

    bool AddData(int index, int value)
    {
        if (0 <= index && index < this.data.Length)
        {
            this.data[index] = value;
            return true;
        }
        return false;
    }

    public static int GetData(SurvivalDefineData ruleValue)
    {
        // Only the upper bound is checked here.
        if (Inst.data.Length <= (int)ruleValue)
        {
            Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Inst.ToString(), ruleValue);
            return 0;
        }

        return Inst.data[(int)ruleValue];
    }
}
