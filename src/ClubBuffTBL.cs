/*
 * Loads club buffs from ClubBuffTBL into a dictionary keyed by uID and records the highest
 * needLevel as maxLevel. GetData fetches one buff and logs a miss, while GetLevelBuff collects
 * every buff unlocked at exactly a given level. ClubBuffData also converts its remainTime from
 * seconds into a TimeSpan.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubBuffData
{
    public int              uID;
    public int              itemUID;
    public ClubBuffType     buffType;
    public int              buffEffType;        // 단체버프에서 사용하지 않으므로 의미없음
    public int              buffValue;
    public int              buffLevel;
    public int              needLevel;
    public int              remainTime;
    public int              orderNo;
    public int              scene;
    public int              subScene;

    /// <summary>
    /// remainTime is taken as seconds: 3600 gives 01:00:00 and 90 gives 00:01:30, while zero or a
    /// negative value gives an empty TimeSpan.
    /// </summary>
    public System.TimeSpan remainTimer
    {
        get
        {
            return (0 < remainTime) ? new System.TimeSpan(0, 0, remainTime) : new System.TimeSpan();
        }
    }
}

public class ClubBuffTBL : Singleton<ClubBuffTBL>, ITable
{
    private Dictionary<int, ClubBuffData> dicData;
    /// <summary>
    /// Highest needLevel among the loaded buffs; it is 0 when the table is empty, since the field
    /// starts at 0.
    /// </summary>
    public int maxLevel;
    public int length { get { return (dicData != null) ? dicData.Count : 0; } }

    public ClubBuffTBL()
    {
        dicData = new Dictionary<int, ClubBuffData>();
    }

    public override string ToString()
    {
        return string.Format("ClubBuffTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ClubBuffTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
        maxLevel = 0;
    }

    /// <summary>
    /// Each line needs eleven columns, from uID through subScene. buffType is its integer column
    /// cast to ClubBuffType, and a repeated uID makes Add throw.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader T = new TableReader();

        if (!T.Open(path, file, false))
            return false;

        while (T.ReadLine(out string[] data))
        {
            ClubBuffData tblData = new ClubBuffData();
            int index 			 = 0;

            tblData.uID 		 = int.Parse(data[index++]);
            tblData.itemUID 	 = int.Parse(data[index++]);
            tblData.buffType 	 = (ClubBuffType)int.Parse(data[index++]);
            tblData.buffEffType  = int.Parse(data[index++]);
            tblData.buffValue 	 = int.Parse(data[index++]);
            tblData.buffLevel 	 = int.Parse(data[index++]);
            tblData.needLevel 	 = int.Parse(data[index++]);
            tblData.remainTime 	 = int.Parse(data[index++]);
            tblData.orderNo 	 = int.Parse(data[index++]);
            tblData.scene 	     = int.Parse(data[index++]);
            tblData.subScene 	 = int.Parse(data[index++]);

            // maxLevel is reset in Destroy, so a reload starts from zero.
            if(maxLevel < tblData.needLevel)
            {
                maxLevel = tblData.needLevel;
            }

            dicData.Add(tblData.uID, tblData);
        }

        T.Close();

        return true;
    }

    public static ClubBuffData GetData(int uID)
    {
        ClubBuffData data = null;
        if (!Inst.dicData.TryGetValue(uID, out data))
        {
            Debug.LogErrorFormat("NOT Found Data :: ClubBuffTBL ({0})", uID);
            return null;
        }

        return data;
    }

    /// <summary>
    /// 해당 레벨에서 해금 되는 버프 가져오기
    /// </summary>
    public static List<ClubBuffData> GetLevelBuff(int level)
    {
        // Scans every buff and keeps those whose needLevel equals level, so a buff needing level 3
        // is listed for 3 only, not for 4.
        List<ClubBuffData> list = new List<ClubBuffData>();
        foreach (var kv in Inst.dicData)
        {
            if (kv.Value.needLevel == level)
            {
                list.Add(kv.Value);
            }
        }

        // An empty result becomes null, so callers must check for null rather than for an empty
        // list.
        return (list != null && 0 < list.Count) ? list : null;
    }
}
