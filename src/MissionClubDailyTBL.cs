/*
 * Defines the club daily mission row and loads those rows, in file order, into a list held by the
 * table singleton. LoadData maps each row's twelve columns onto MissionClubData in the order the
 * properties are declared. GetData scans the list for a matching uID. MissionClubWeeklyTBL reuses
 * MissionClubData as the block inside its own rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MissionClubData
{
    public MissionClubData() { }

    public int group { get; set; }
    public int uID { get; set; }
    public int name { get; set; }
    public int text { get; set; }
    public int type { get; set; }
    public int condition { get; set; }
    public int expUID { get; set; }
    public int expCount { get; set; }
    public int rewardUID { get; set; }
    public int rewardCount { get; set; }
    public int scene { get; set; }
    public int subScene { get; set; }
}

public class MissionClubDailyTBL : Singleton<MissionClubDailyTBL>, ITable
{
    /// <summary>
    /// This is a list, not a dictionary, so duplicate uIDs are accepted and every lookup walks the
    /// list.
    /// </summary>
    List<MissionClubData> lstData = new List<MissionClubData>();
    public override string ToString()
    {
        return string.Format("MissionClubDailyTBL{0}", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MissionClubDailyTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file)) return false;

        string[] result = null;
        while (reader.ReadLine(out result))
        {
            MissionClubData data = new MissionClubData();
            int i = 0;

            // The row starts with group, not uID, so a row's first field is not its lookup key.
            data.group = int.Parse(result[i++]);
            data.uID = int.Parse(result[i++]);
            data.name = int.Parse(result[i++]);
            data.text = int.Parse(result[i++]);
            data.type = int.Parse(result[i++]);
            data.condition = int.Parse(result[i++]);
            data.expUID = int.Parse(result[i++]);
            data.expCount = int.Parse(result[i++]);
            data.rewardUID = int.Parse(result[i++]);
            data.rewardCount = int.Parse(result[i++]);
            data.scene = int.Parse(result[i++]);
            data.subScene = int.Parse(result[i++]);
            
            lstData.Add(data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// Returns the first row in file order whose uID matches. With no match it logs an error and
    /// returns null.
    /// </summary>
    public static MissionClubData GetData(int uID)
    {
        foreach (MissionClubData data in Singleton<MissionClubDailyTBL>.Inst.lstData)
            if (uID == data.uID)
                return data;

        Debug.LogErrorFormat("NOT Found Data : MissionClubDailyTBL (uID : {0})", uID);
        return null;
    }
}
