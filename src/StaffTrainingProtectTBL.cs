/*
 * Loads protect rules that tie a position and training type to an inclusive count range and a
 * protectCount, and keeps them in a list in file order. Two lookups scan that list. One picks the
 * row whose range contains a given count. The other takes the first row for a position and type,
 * whatever its range. Initialize must run before either lookup, and Destroy empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaffTrainingProtectData
{
    public int position;
    public StaffTrainingType type;
    public int minCount;
    public int maxCount;
    public int protectCount;
}

public class StaffTrainingProtectTBL : Singleton<StaffTrainingProtectTBL>, ITable
{
    private List<StaffTrainingProtectData> lstData;

    public StaffTrainingProtectTBL()
    {
        lstData = new List<StaffTrainingProtectData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", GetType().Name, lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", GetType().Name);
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file)) { return false; }

        string[] token;
        while (reader.ReadLine(out token))
        {
            StaffTrainingProtectData data = new StaffTrainingProtectData();

            int idx = 0;
            {
                data.position = int.Parse(token[idx++]);
                data.type = (StaffTrainingType)int.Parse(token[idx++]);
                data.minCount = int.Parse(token[idx++]);
                data.maxCount = int.Parse(token[idx++]);
                data.protectCount = int.Parse(token[idx++]);
            }

            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    public static StaffTrainingProtectData GetData(int position, StaffTrainingType type, int count)
    {
        for (int i = 0; i < Inst.lstData.Count; ++i)
        {
            StaffTrainingProtectData data = Inst.lstData[i];
            if (data.position == position
                && data.type == type
                && (data.minCount <= count && data.maxCount >= count))
            {
                return data;
            }
        }
        return null;
    }

    public static StaffTrainingProtectData GetData(int position, StaffTrainingType type)
    {
        // Ignores the count ranges, so with several rows for one position and type this returns
        // whichever comes first in the file, or null when there is none.
        for (int i = 0; i < Inst.lstData.Count; ++i)
        {
            StaffTrainingProtectData data = Inst.lstData[i];
            if (data.position == position
                && data.type == type)
            {
                return data;
            }
        }
        return null;
    }
}
