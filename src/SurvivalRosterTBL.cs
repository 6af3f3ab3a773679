/*
 * Builds survival rosters from one row per player, each row naming a roster UID, a position, a
 * player ID and a skill ID. LoadData parses the row and AddData files the player under a
 * SurvivalRosterData for that UID and position, creating it the first time the pair appears, so
 * rows sharing a pair collect into one player list in file order. GetData rebuilds the same packed
 * key to find that entry, logging and returning null when it is absent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 라인업 로스터 TBL 구조에 대한 보충 설명
/// 1. SurvivalRosterData는 한 로스터에서 각 포지션 + 선수들로 구분된다.
/// 2. 8개의 로스터가 들어 있으므로 총 (8 * 10)개의 데이터가 있다고 생각하면 된다.
/// 3. SurvivalRosterPlayerData는 포지션 별 3명의 선수의 ID와 스킬ID를 가지고 있다.
/// 4. TBL사용 방법은 로스터UID, 포지션정보를 가지고 SurvivalRosterData를 구하고
///    SurvivalRosterData 안에 List로 3명의 선수 정보가 포함되어 있다.
/// </summary>

//====================================================================================================
// Summary   : 서바이벌 팀별 로스터 TBL
//====================================================================================================
public class SurvivalRosterPlayerData
{
    public int playerID { get; set; }
    public int skillID { get; set; }

    public SurvivalRosterPlayerData()
    {
    }
}

public class SurvivalRosterData
{
    /// <summary>
    /// Derived on every read from UID and position, so it matches the dictionary key only while
    /// neither changes after insertion.
    /// </summary>
    public int key { get { return MakeKey(UID, position); } }
    public int UID { get; set; }
    public int position { get; set; }
    public List<SurvivalRosterPlayerData> lstPlayer { get; set; }

    public SurvivalRosterData(int UID, int position)
    {
        this.UID = UID;
        this.position = position;
        lstPlayer = new List<SurvivalRosterPlayerData>();
    }

    public static int MakeKey(int UID, int position)
    {
        // Packs the low 8 bits of each value: UID 3 and position 2 give 3 << 8 | 2 = 770. Values
        // above 255 wrap, so UID 259 yields the same key as UID 3.
        return (byte)UID << 8 | (byte)position;
    }
}

public class SurvivalRosterTBL : Singleton<SurvivalRosterTBL>, ITable
{
    //------------------------------------------------------------------------    
    // Variable
    //------------------------------------------------------------------------    
    private Dictionary<int, SurvivalRosterData> dicData;

    public SurvivalRosterTBL()
    {
        dicData = new Dictionary<int, SurvivalRosterData>();
    }
    
    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("SurvivalRosterTBL({0})", dicData.Count);
    }

    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "SurvivalRosterTBL");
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
            int i = 0;
            int UID = int.Parse(dataArray[i++]);
            int position = int.Parse(dataArray[i++]);
            SurvivalRosterPlayerData rosterPlayerData = new SurvivalRosterPlayerData();
            rosterPlayerData.playerID= int.Parse(dataArray[i++]);
            rosterPlayerData.skillID = int.Parse(dataArray[i++]);

            AddData(UID, position, rosterPlayerData);
        }
        tr.Close();
        return true;
    }

    void AddData(int UID, int position, SurvivalRosterPlayerData playerData)
    {
        // AddData and GetData both build keys through MakeKey, which keeps stored and looked-up
        // keys identical.
        int key = SurvivalRosterData.MakeKey(UID, position);
        SurvivalRosterData data = null;
        // Later rows for an existing UID and position append to it, so player order follows file
        // order; no count of players per entry is enforced here.
        if (false == dicData.TryGetValue(key, out data))
        {
            data = new SurvivalRosterData(UID, position);
            data.lstPlayer.Add(playerData);
            dicData.Add(data.key, data);
        }
        else
            data.lstPlayer.Add(playerData);
    }

    public static SurvivalRosterData GetData(int UID, int position)
    {
        int key = SurvivalRosterData.MakeKey(UID, position);
        SurvivalRosterData data = null;
        // A pair never seen in the file logs an error and yields null.
        if (false == Inst.dicData.TryGetValue(key, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}, {2}) is not exists!", Inst.ToString(), UID, position);
        return data;
    }
}
