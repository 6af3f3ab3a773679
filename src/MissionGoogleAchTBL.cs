/*
 * Loads achievement rows into a dictionary keyed by id. Each row has an id, a name and three
 * code/count pairs. Lookups are by id, with an error log and a null result when the id is missing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MissionGoogleAchData
{
    public int id;
    public string name = string.Empty;
    /// <summary>
    /// Both arrays are sized 3 here, and LoadData fills exactly those three slots.
    /// </summary>
    public string[] code = new string[3];
    public int[] count = new int[3];
}

public class MissionGoogleAchTBL : Singleton<MissionGoogleAchTBL>, ITable
{
    Dictionary<int, MissionGoogleAchData> dicData = new Dictionary<int, MissionGoogleAchData>();

    public override string ToString()
    {
        return  string.Format("MissionGoogleAchTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData ("TBL", "MissionGoogleAchTBL");
    }

    public void Destroy()
    {
        dicData.Clear ();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();		
        if(false == reader.Open(path, file)) return false;

        string[] result = null;
        while(reader.ReadLine(out result))
        {
            MissionGoogleAchData data = new MissionGoogleAchData();
            int i = 0;

            data.id = int.Parse(result[i++]);
            data.name = result[i++];
            // The three pairs are interleaved in the file as code, count, code, count, code,
            // count. With id and name, that makes eight columns per row.
            for (int j = 0; j < 3; ++j)
            {
                data.code[j] = result[i++];
                data.count[j] = int.Parse(result[i++]);
            }

            // Dictionary.Add throws on a repeated id, which stops the load at that row.
            dicData.Add(data.id, data);
        }

        reader.Close();
        return true;
    }

    public static MissionGoogleAchData GetData(int id)
    {
        MissionGoogleAchData data = null;

        if (!Singleton<MissionGoogleAchTBL>.Inst.dicData.TryGetValue(id, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<MissionGoogleAchTBL>.Inst.ToString(), id);

        return data;
    }
}
