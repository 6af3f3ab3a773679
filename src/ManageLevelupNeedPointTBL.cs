/*
 * Loads rows keyed by a stat value, each holding two calculation numbers, and returns the row for
 * an exact stat value. Lookups go through a dictionary, so they need an exact key rather than a
 * range.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageLevelupNeedPointData
{
    public int statValue;
    public int calcBase;
    public int calcPlus;
}

public class ManageLevelupNeedPointTBL : Singleton<ManageLevelupNeedPointTBL>, ITable
{
    Dictionary<int, ManageLevelupNeedPointData> dicData;
    public ManageLevelupNeedPointTBL()
    {
        dicData = new Dictionary<int, ManageLevelupNeedPointData>();
    }

    public override string ToString()
    {
        return string.Format("ManageLevelupNeedPointTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageLevelupNeedPointTBL");
    }
    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tblReader = new TableReader();
        if (tblReader.Open(path, file) == false) return false;

        string[] cols = null;
        while (true)
        {
            if (tblReader.ReadLine(out cols) == false) break;

            ManageLevelupNeedPointData data = new ManageLevelupNeedPointData();
            int idx = 0;
            data.statValue = int.Parse(cols[idx++]);
            data.calcBase = int.Parse(cols[idx++]);
            data.calcPlus = int.Parse(cols[idx++]);

            // Dictionary.Add throws ArgumentException on a repeated statValue, which stops the
            // load.
            dicData.Add(data.statValue, data);
        }

        tblReader.Close();

        return true;
    }

    public static ManageLevelupNeedPointData GetData(int statValue)
    {
        ManageLevelupNeedPointData data = null;
        // On a miss the error is logged and null is returned, so callers must check the result
        // before reading calcBase or calcPlus.
        if (Singleton<ManageLevelupNeedPointTBL>.Inst.dicData.TryGetValue(statValue, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<ManageLevelupNeedPointTBL>.Inst.ToString(), statValue);
        }
        return data;
    }
}
