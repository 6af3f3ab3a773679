/*
 * Groups survival reward rows by their type byte. Each row carries a type, a win count, an item
 * UID and an item count; LoadData parses it and AddData appends it to the list for its type,
 * creating that list the first time the type appears. GetData returns the whole list for one type,
 * or logs an error and returns null for an unknown type.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : 서바이벌 보상 TBL
//====================================================================================================
public class SurvivalRewardData
{
    public byte type { get; set; }
    public int winCount { get; set; }
    public int itemUID { get; set; }
    public int itemCount { get; set; }

    public bool isValid
    {
        // A row counts as a real reward only when its item UID is positive; 0 or below marks an
        // empty entry.
        get { return 0 < this.itemUID; }
    }

    public SurvivalRewardData()
    {
    }
}

public class SurvivalRewardTBL : Singleton<SurvivalRewardTBL>, ITable
{
    //------------------------------------------------------------------------
    // Variable
    //------------------------------------------------------------------------
    public Dictionary<int, List<SurvivalRewardData>> dicData { get; private set; }

    public SurvivalRewardTBL()
    {
        dicData = new Dictionary<int, List<SurvivalRewardData>>();
    }
    
    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("SurvivalRewardTBL({0})", this.dicData.Count);
    }

    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "SurvivalRewardTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, file))
            return false;

        string[] dataArray;
        while (tr.ReadLine(out dataArray))
        {
            SurvivalRewardData data = new SurvivalRewardData();
            int i = 0;

            // byte.Parse throws for values outside 0 to 255, so the type column must fit a byte.
            data.type = byte.Parse(dataArray[i++]);
            data.winCount = int.Parse(dataArray[i++]);
            data.itemUID = int.Parse(dataArray[i++]);
            data.itemCount = int.Parse(dataArray[i++]);

            AddData(data.type, data);
        }
        tr.Close();
        return true;
    }
    
    void AddData(int key, SurvivalRewardData data)
    {
        List<SurvivalRewardData> lstData;
        // Lists keep file order; rows are not sorted by win count.
        if (false == dicData.TryGetValue(key, out lstData))
        {
            lstData = new List<SurvivalRewardData>();
            lstData.Add(data);
            dicData.Add(key, lstData);
        }
        else
            lstData.Add(data);
    }

    public static List<SurvivalRewardData> GetData(int type)
    {
        List<SurvivalRewardData> lstData = null;

        if (false == Inst.dicData.TryGetValue(type, out lstData))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), type);
        // The returned list is the stored one, so edits by the caller change the table.
        return lstData;
    }
}
