/*
 * Loads full survival team lineups, one row per lineup UID and team ID, each row carrying 25
 * players with batting order, position and skill. LoadData builds a SurvivalTeamLineupData per row
 * and stores it under a key packed from UID and team ID, and GetData packs the same key to look a
 * lineup up, logging and returning null on a miss.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : 서바이벌 팀별 라인업 TBL
//====================================================================================================
public class SurvivalTeamPlayerData
{
    public int playerID { get; set; }
    public int battingOrder { get; set; }
    public int position { get; set; }
    public int skillID { get; set; }

    public SurvivalTeamPlayerData()
    {
    }
}

public class SurvivalTeamLineupData
{
    /// <summary>
    /// Recomputed from UID and teamID on every read, so it matches the stored key only while those
    /// stay unchanged.
    /// </summary>
    public int key { get { return MakeKey(UID, teamID); } }
    public int UID { get; set; }
    public int teamID { get; set; }
    public List<SurvivalTeamPlayerData> lstPlayer { get; set; }

    public SurvivalTeamLineupData()
    {
        lstPlayer = new List<SurvivalTeamPlayerData>();
    }

    public static int MakeKey(int UID, int teamID)
    {
        // Keeps the low 8 bits of each value: UID 1 and team 5 give 1 << 8 | 5 = 261; values over
        // 255 wrap and can share a key.
        return (byte)UID << 8 | (byte)teamID;
    }
}

public class SurvivalTeamLineupTBL : Singleton<SurvivalTeamLineupTBL>, ITable
{
    //------------------------------------------------------------------------
    // Variable
    //------------------------------------------------------------------------
    private Dictionary<int, SurvivalTeamLineupData> dicData;
    /// <summary>
    /// Fixed number of player blocks read from every row.
    /// </summary>
    private int PLAYER_MAX = 25;

    public SurvivalTeamLineupTBL()
    {
        dicData = new Dictionary<int, SurvivalTeamLineupData>();
    }
    
    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("SurvivalTeamLineupTBL({0})", dicData.Count);
    }

    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "SurvivalTeamLineupTBL");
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
            SurvivalTeamLineupData data = new SurvivalTeamLineupData();
            int i = 0;
            data.UID = int.Parse(dataArray[i++]);
            data.teamID = int.Parse(dataArray[i++]);

            // Each row needs 2 + 25 × 4 = 102 columns; a shorter row makes indexing throw, and
            // extra columns are ignored.
            for (int j = 0; j < PLAYER_MAX; j++)
            {
                SurvivalTeamPlayerData playerData = new SurvivalTeamPlayerData();
                playerData.playerID = int.Parse(dataArray[i++]);
                playerData.battingOrder = int.Parse(dataArray[i++]);
                playerData.position = int.Parse(dataArray[i++]);
                playerData.skillID = int.Parse(dataArray[i++]);
                // Players keep column order, not batting order.
                data.lstPlayer.Add(playerData);
            }
            
            // A second row with the same packed key makes Dictionary.Add throw ArgumentException.
            dicData.Add(data.key, data);
        }
        tr.Close();
        return true;
    }

    public static SurvivalTeamLineupData GetData(int UID, int teamID)
    {
        int key = SurvivalTeamLineupData.MakeKey(UID, teamID);
        SurvivalTeamLineupData data = null;
        if (false == Inst.dicData.TryGetValue(key, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}, {2}) is not exists!", Inst.ToString(), UID, teamID);
        return data;
    }
}
