/*
 * Loads survival step descriptions into a dictionary keyed by step number, each row giving the
 * step, a position and a description ID. GetData returns one step or logs and returns null, and
 * GetDicData hands out the dictionary itself for callers that walk every step. Initialize must run
 * before either.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : 서바이벌 경기 설명 TBL
//====================================================================================================
public class SurvivalStepData
{
    public int step { get; set; }
    public int position { get; set; }
    public int descID { get; set; }

    public SurvivalStepData()
    {
    }
}

public class SurvivalStepTBL : Singleton<SurvivalStepTBL>, ITable
{
    //------------------------------------------------------------------------
    // Variable
    //------------------------------------------------------------------------
    private Dictionary<int, SurvivalStepData> dicData;

    public SurvivalStepTBL()
    {
        dicData = new Dictionary<int, SurvivalStepData>();
    }
    
    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("SurvivalStepTBL({0})", dicData.Count);
    }

    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "SurvivalStepTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        // Returns false only when the open fails; after that, loading always reports true.
        if (false == tr.Open(path, file))
            return false;

        string[] dataArray;
        while (tr.ReadLine(out dataArray))
        {
            SurvivalStepData data = new SurvivalStepData();
            int i = 0;

            /// Data ID
            data.step = int.Parse(dataArray[i++]);
            data.position = int.Parse(dataArray[i++]);
            // descID is kept as a number; nothing here resolves it to text.
            data.descID = int.Parse(dataArray[i++]);
            // Step numbers must be unique: a repeat makes Dictionary.Add throw ArgumentException
            // and stops the load.
            dicData.Add(data.step, data);
        }
        tr.Close();
        return true;
    }
    
    public static SurvivalStepData GetData(int step)
    {
        SurvivalStepData data = null;

        if (false == Inst.dicData.TryGetValue(step, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), step);
        return data;
    }

    public static Dictionary<int, SurvivalStepData> GetDicData()
    {
        if (null == Inst.dicData)
            return null;
        // Returns the live dictionary, so a caller's changes reach every other user, and
        // Dictionary enumeration order is not guaranteed to follow step numbers.
        return Inst.dicData;
    }
}
