/*
 * Loads club rank authority rows from ClubAuthorityTBL into a dictionary keyed by uID, each row
 * with twelve permission flags. GetData looks up a rank and logs an error on a miss. IsAuthority
 * reads one flag through GetData, and GetKey picks a key by position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubAuthData
{
    public int  uID;
    public int  nameID;
    public string iconName;
    public int  limitCount;
    public bool[] authority;
}

public class ClubAuthorityTBL : Singleton<ClubAuthorityTBL>, ITable
{
    private Dictionary<int, ClubAuthData> dicData;
    public int length { get { return (dicData != null) ? dicData.Count : 0; } }

    public ClubAuthorityTBL()
    {
        dicData = new Dictionary<int, ClubAuthData>();
    }

    public override string ToString()
    {
        return string.Format("ClubAuthorityTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ClubAuthorityTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader T = new TableReader();

        if (!T.Open(path, file, false))
            return false;

        while (T.ReadLine(out string[] data))
        {
            ClubAuthData tblData = new ClubAuthData();
            int index = 0;

            tblData.uID					= int.Parse	   (data[index++]);
            tblData.nameID				= int.Parse	   (data[index++]);
            tblData.iconName			= data[index++];
            tblData.limitCount			= int.Parse	   (data[index++]);
            // The flag array is always twelve long, so each line needs twelve flag columns after
            // limitCount. A column greater than zero sets its flag; zero or a negative value
            // clears it.
            tblData.authority			= new bool[12];
            for(int i = 0; i < tblData.authority.Length; ++ i)
            {
                tblData.authority[i]	= (0 < int.Parse(data[index++])) ? true : false;
            }

            dicData.Add(tblData.uID, tblData);
        }

        T.Close();

        return true;
    }

    public static ClubAuthData GetData(int uID)
    {
        ClubAuthData data = null;
        if (!Inst.dicData.TryGetValue(uID, out data))
        {
            Debug.LogErrorFormat("NOT Found Data :: ClubAuthorityTBL ({0})", uID);
            return null;
        }

        return data;
    }

    /// <summary>
    /// Copies the dictionary keys into a new list on every call and indexes that list. An idx
    /// outside 0 to length minus one throws ArgumentOutOfRangeException.
    /// </summary>
    public static int GetKey(int idx)
    {
        return new List<int>(Inst.dicData.Keys)[idx];
    }

    /// <summary>
    /// An unknown uID yields false after GetData logs the miss. The enum value is used directly as
    /// the flag index, so it must be below twelve.
    /// </summary>
    public static bool IsAuthority(int uID, ClubAuthority authority)
    {
        ClubAuthData data = GetData(uID);
        if(data != null)
        {
            return data.authority[(int)authority];
        }
        return false;
    }
}
