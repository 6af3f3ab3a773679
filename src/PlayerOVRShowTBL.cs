/*
 * Loads overall-rating display bands (ID, inclusive min and max, color ID) into a dictionary keyed
 * by ID, and finds the band that contains a given overall value. Unlike the pitch and position
 * tables, a miss returns null rather than a fallback row. Initialize must run before GetData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class PlayerOVRShowData
{
    public int uID;
    public int min;
    public int max;
    public int colorID;
}
public class PlayerOVRShowTBL : Singleton<PlayerOVRShowTBL>, ITable
{
    private Dictionary<int, PlayerOVRShowData> dicData = null;

    #region 생성자 / 소멸자

    public PlayerOVRShowTBL()
    {
        dicData = new Dictionary<int, PlayerOVRShowData>();   
    }

    public override string ToString()
    {
        // Prints a fixed label rather than the runtime type name, followed by the row count.
        return string.Format("PlayerOverallShowTBL({0})", dicData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerOVRShowTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }
    #endregion //public MemberFunctions (Initialize / Destroy)

    #region private MemberFunctions (LoadData)

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (tableReader.Open(path, file) == false)
            return false;

        string[] szLines;
        while (tableReader.ReadLine(out szLines) == true)
        {
            PlayerOVRShowData info = new PlayerOVRShowData();
            int nColumn = 0;
            
            info.uID      = int.Parse(szLines[nColumn++]);
            info.min      = int.Parse(szLines[nColumn++]);
            info.max      = int.Parse(szLines[nColumn++]);
            info.colorID  = int.Parse(szLines[nColumn++]);

            dicData.Add(info.uID, info);
        }

        tableReader.Close();

        return true;
    }

	#endregion //private MemberFunctions (LoadData)

	#region public MemberFunctions
	
    /// <summary>
    /// Walks the dictionary and returns the first band with min ≤ overall ≤ max, so an overall of
    /// 80 matches a band of 80–89. No match gives null, with no log.
    /// </summary>
    public static PlayerOVRShowData GetData(int overall)
    {
        foreach (KeyValuePair<int, PlayerOVRShowData> _pair in Singleton<PlayerOVRShowTBL>.Inst.dicData)
        {
            if (_pair.Value.min <= overall && overall <= _pair.Value.max)
            {
                return _pair.Value;
            }
        }

        return null;
    }
    #endregion //public MemberFunctions
}
