/*
 * Loads new-daily mission rows and groups them by NewDailyData.GetKey(term, type), mirroring
 * NewDailyGiftTBL. Each group holds its rows in file order. GetData indexes a group by 1-based
 * stage, GetListData returns a whole group, and dataCnt counts all rows for ToString. Only
 * Initialize fills the groups, so every lookup returns null or reports no group until it has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class NewDailyMissionTBLData
{    
    public int nTerm;
    public int nUID;
    public int nType;
    public int nMission_Stage;
    public int szMission_Name;
    public int szMission_Text;
    public int nMission_Type;
    public int nMission_Condition;
    public int nReward_Item;
    public int nReward_Count;
    public int link_Type;
    public int link_SubType;
}

public class NewDailyMissionTBL : Singleton<NewDailyMissionTBL>, ITable
{
    Dictionary<int, List<NewDailyMissionTBLData>> dicData = new Dictionary<int, List<NewDailyMissionTBLData>>();

    int dataCnt = 0;

    public override string ToString()
    {
        return string.Format("NewDailyMissionTBL({0})", dataCnt);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MissionNewDailyTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    /// <summary>
    /// Gives false with cnt set to the group's size when the key exists. Gives true with cnt left
    /// unchanged when it does not.
    /// </summary>
    public bool GetCount(int term, int userType, ref int cnt)
    {
        int key = NewDailyData.GetKey(term, userType);
        if (dicData.ContainsKey(key))
        {
            cnt = dicData[key].Count;
            return false;
        }

        return true;
    }

    /// <summary>
    /// stage is a position in the group, not a match on nMission_Stage. With 7 rows in a group,
    /// stage 7 returns index 6, while stage 0 or stage 8 returns null.
    /// </summary>
    public NewDailyMissionTBLData GetData(int term, int userType, int stage)
    {
        int key = NewDailyData.GetKey(term, userType);
        if (!dicData.ContainsKey(key))
            return null;

        if (stage < 1 || dicData[key].Count < stage)
            return null;

        return dicData[key][stage - 1];
    }

    public List<NewDailyMissionTBLData> GetListData(int term, int userType)
    {
        int key = NewDailyData.GetKey(term, userType);
        if (!dicData.ContainsKey(key))
            return null;

        // The caller gets the stored list itself, so changes to it alter the table.
        return dicData[key];
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file)) return false;

        string[] result = null;
        while (reader.ReadLine(out result))
        {
            NewDailyMissionTBLData data = new NewDailyMissionTBLData();
            int i = 0;

            // The file puts nUID before nTerm, unlike the field order in the class. The twelve
            // columns must be read in exactly this order.
            data.nUID = int.Parse(result[i++]);
            data.nTerm = int.Parse(result[i++]);
            data.nType = int.Parse(result[i++]);
            data.nMission_Stage = int.Parse(result[i++]);
            data.szMission_Name = int.Parse(result[i++]);
            data.szMission_Text = int.Parse(result[i++]);
            data.nMission_Type = int.Parse(result[i++]);
            data.nMission_Condition = int.Parse(result[i++]);
            data.nReward_Item = int.Parse(result[i++]);
            data.nReward_Count = int.Parse(result[i++]);
            data.link_Type = int.Parse(result[i++]);
            data.link_SubType = int.Parse(result[i++]);

            AddData(data);
        }
        reader.Close();
        return true;
    }    

    /// <summary>
    /// The group key is built from nTerm and nType, so both must already be parsed when this is
    /// called.
    /// </summary>
    void AddData(NewDailyMissionTBLData data)
    {
        if (null == data)
            return;

        int key = NewDailyData.GetKey(data.nTerm, data.nType);
        if (!dicData.ContainsKey(key))
            dicData.Add(key, new List<NewDailyMissionTBLData>());

        dicData[key].Add(data);
        dataCnt += 1;
    }
}
