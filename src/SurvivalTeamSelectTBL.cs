/*
 * Loads the selectable survival teams into a dictionary keyed by team ID, each with an emblem name
 * and a mask name kept as plain strings. GetData returns one team or logs an error and returns
 * null, and GetDicData exposes the whole dictionary for callers that list every team.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : 서바이벌 팀 정보 TBL
//====================================================================================================
public class SurvivalTeamSelectData
{
    public int teamID { get; set; }
    public string emblemName { get; set; }
    public string maskName { get; set; }

    public SurvivalTeamSelectData()
    {
    }
}

public class SurvivalTeamSelectTBL : Singleton<SurvivalTeamSelectTBL>, ITable
{
    //------------------------------------------------------------------------
    // Variable
    //------------------------------------------------------------------------
    private Dictionary<int, SurvivalTeamSelectData> dicData;

    public SurvivalTeamSelectTBL()
    {
        dicData = new Dictionary<int, SurvivalTeamSelectData>();
    }
    
    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("SurvivalTeamSelectTBL({0})", dicData.Count);
    }

    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "SurvivalTeamSelectTBL");
    }

    public void Destroy()
    {
        // Clearing leaves the instance usable, so Initialize can load it again.
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        // Returns false only if the open fails; a non-numeric team ID makes int.Parse throw.
        if (false == tr.Open(path, file))
            return false;

        string[] dataArray;
        while (tr.ReadLine(out dataArray))
        {
           SurvivalTeamSelectData data = new SurvivalTeamSelectData();
            int i = 0;

            /// Data ID
            data.teamID = int.Parse(dataArray[i++]);
            data.emblemName = dataArray[i++];
            // Both names are kept exactly as read, with no trimming or lookup.
            data.maskName = dataArray[i++];
            // Team IDs must be unique or Dictionary.Add throws and the load stops.
            dicData.Add(data.teamID, data);
        }
        tr.Close();
        return true;
    }
    
    public static SurvivalTeamSelectData GetData(int teamID)
    {
        SurvivalTeamSelectData data = null;

        if (false == Inst.dicData.TryGetValue(teamID, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), teamID);
        return data;
    }

    public static Dictionary<int, SurvivalTeamSelectData> GetDicData()
    {
        if (null == Inst.dicData)
            return null;
        // Hands out the live dictionary, so changes a caller makes reach the table itself.
        return Inst.dicData;
    }
}
