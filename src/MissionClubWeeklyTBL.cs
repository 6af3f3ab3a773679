/*
 * Loads club weekly mission rows, each a level number plus a MissionClubData block, into a list in
 * file order. A row has thirteen columns: the level first, then the same twelve fields in the
 * order the daily table reads them. GetData searches the list by the nested block's uID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MissionClubWeeklyData
{
    /// <summary>
    /// The constructor builds defaultData so LoadData can set its properties directly. Without it,
    /// the first nested assignment would throw a NullReferenceException.
    /// </summary>
    public MissionClubWeeklyData() 
    {
        level = 0;
        defaultData = new MissionClubData();
    }

    public int level { get; set; }
    public MissionClubData defaultData { get; set; }
}

public class MissionClubWeeklyTBL : Singleton<MissionClubWeeklyTBL>, ITable
{
    List<MissionClubWeeklyData> lstData = new List<MissionClubWeeklyData>();
    public override string ToString()
    {
        return string.Format("MissionClubDailyTBL{0}", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MissionClubWeeklyTBL");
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
            MissionClubWeeklyData data = new MissionClubWeeklyData();
            int i = 0;

            // The level column comes first, then the block's twelve columns, group before uID.
            data.level = int.Parse(result[i++]);
            data.defaultData.group = int.Parse(result[i++]);
            data.defaultData.uID = int.Parse(result[i++]);
            data.defaultData.name = int.Parse(result[i++]);
            data.defaultData.text = int.Parse(result[i++]);
            data.defaultData.type = int.Parse(result[i++]);
            data.defaultData.condition = int.Parse(result[i++]);
            data.defaultData.expUID = int.Parse(result[i++]);
            data.defaultData.expCount = int.Parse(result[i++]);
            data.defaultData.rewardUID = int.Parse(result[i++]);
            data.defaultData.rewardCount = int.Parse(result[i++]);
            data.defaultData.scene = int.Parse(result[i++]);
            data.defaultData.subScene = int.Parse(result[i++]);

            lstData.Add(data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// Matches on defaultData.uID, not on level, and returns the first hit in file order. If
    /// several levels shared one uID, only the earliest row would be returned. A miss logs an error
    /// and returns null.
    /// </summary>
    public static MissionClubWeeklyData GetData(int uID)
    {
        foreach (MissionClubWeeklyData data in Singleton<MissionClubWeeklyTBL>.Inst.lstData)
            if (uID == data.defaultData.uID)
                return data;

        Debug.LogErrorFormat("NOT Found Data : MissionClubWeeklyTBL (uID : {0})", uID);
        return null;
    }
}
