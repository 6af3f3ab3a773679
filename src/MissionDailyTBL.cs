/*
 * Loads daily mission rows from a ten-column table into a list and finds them by UID. LoadData
 * parses the rows in file order. GetData relies on TryGetData's linear scan, and GetDataList
 * exposes the whole list. The data class also flags accumulate-login missions through
 * isFinishMission.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MissionDailyTBLData
{
    public int nUID;
    public int szMission_Name;
    public int szMission_Text;
    public int nMission_Type;
    public int nMission_Condition;
    public int nReward_Item;
    public int nReward_Count;
    public string szIcon;
    public int nLink_Type;
    public int nLink_SubType;

    /// <summary>
    /// True only when nMission_Type equals MISSIONCONST.MT_ACCOMULATE_LOGIN cast to int. Every
    /// other type gives false.
    /// </summary>
    public bool isFinishMission
    {
        get
        {
            if ((int)MISSIONCONST.MT_ACCOMULATE_LOGIN == nMission_Type)
                return true;

            return false;
        }
    }
}

public class MissionDailyTBL : Singleton<MissionDailyTBL>, ITable
{
	List<MissionDailyTBLData> lstData = new List<MissionDailyTBLData>();

    public override string ToString()
    {
        return string.Format("MissionDailyTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MissionDailyTBL");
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
            MissionDailyTBLData data = new MissionDailyTBLData();
            int i = 0;

            data.nUID = int.Parse(result[i++]);
            data.szMission_Name = int.Parse(result[i++]);
            data.szMission_Text = int.Parse(result[i++]);
            data.nMission_Type = int.Parse(result[i++]);
            data.nMission_Condition = int.Parse(result[i++]);
            data.nReward_Item = int.Parse(result[i++]);
            data.nReward_Count = int.Parse(result[i++]);
            // szIcon is the one column kept as raw text. Every other column goes through
            // int.Parse, which throws on a non-numeric field.
            data.szIcon = result[i++];
            data.nLink_Type = int.Parse(result[i++]);
            data.nLink_SubType = int.Parse(result[i++]);
            
            lstData.Add(data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// The first match in list order wins. On a miss, data is set to null before returning false,
    /// so the out parameter is always assigned.
    /// </summary>
    bool TryGetData(int uID, out MissionDailyTBLData data)
    {
        for (int i = 0; i < lstData.Count; ++i)
        {
            if (lstData[i].nUID == uID)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    /// <summary>
    /// Hands out the live list, in file order, without copying it.
    /// </summary>
    public static List<MissionDailyTBLData> GetDataList()
    {
        return Singleton<MissionDailyTBL>.Inst.lstData;
    }

    /// <summary>
    /// Wraps TryGetData and adds an error log when the UID is absent. In that case the result is
    /// null.
    /// </summary>
    public static MissionDailyTBLData GetData(int uID)
    {
        MissionDailyTBLData data = null;
        if (false == Singleton<MissionDailyTBL>.Inst.TryGetData(uID, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<MissionDailyTBL>.Inst.ToString(), uID);
        return data;
    }
}
