/*
 * Loads emblem rows of nine columns into a dictionary keyed by uID and returns them by uID. An
 * unknown uID logs an error and returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerDefineEmblemData
{    
    public int uID;
    public string kindName;
    public string emblemIcon;
	public string emblemIcon_Small;
    public int monthlyColorNo;
    public bool isLiveOverall;
    public string overallEquals;
    public string overallUp;
    public string overallDown;
}

public class PlayerDefineEmblemTBL : Singleton<PlayerDefineEmblemTBL>, ITable
{
    Dictionary<int, PlayerDefineEmblemData> dicData = new Dictionary<int, PlayerDefineEmblemData>();

    public override string ToString()
    {
        return string.Format("PlayerDefineEmblemTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefineEmblemTBL");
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
            PlayerDefineEmblemData data = new PlayerDefineEmblemData();
            int i = 0;

			data.uID = int.Parse(result[i++]);
            data.kindName = result[i++];
            data.emblemIcon = result[i++];
			data.emblemIcon_Small = result[i++];
            data.monthlyColorNo = int.Parse(result[i++]);
            // Any value above zero turns the flag on. Zero and negative values leave it off, and a
            // non-numeric field throws.
            data.isLiveOverall = 0 < int.Parse(result[i++]);
            data.overallEquals = result[i++];
            data.overallUp = result[i++];
            data.overallDown = result[i++];
            
            // Add throws on a duplicate uID, which stops the load at that row.
            dicData.Add(data.uID, data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// Callers must handle null, since a miss only logs and does not throw.
    /// </summary>
    public static PlayerDefineEmblemData GetData(int uID)
    {
        PlayerDefineEmblemData data = null;
        if (!Singleton<PlayerDefineEmblemTBL>.Inst.dicData.TryGetValue(uID, out data))
            Debug.LogErrorFormat("[TBL] {0} : uID({1}) is not exists!", Singleton<PlayerDefineEmblemTBL>.Inst.ToString(), uID);
        return data;
    }
}
