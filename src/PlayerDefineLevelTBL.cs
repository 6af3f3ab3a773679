/*
 * Loads rows of ID, min, max, string ID and color ID into a dictionary keyed by ID, then finds the
 * row whose inclusive min–max range holds a given level. Initialize must run before GetData. Until
 * then the dictionary from the constructor is empty and every lookup returns null. Destroy empties
 * it again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class PlayerDefineLevelTBL : Singleton<PlayerDefineLevelTBL>, ITable
{
    private Dictionary<int, PlayerDefineLevelData> dicData = null;

    #region 생성자 / 소멸자

    public PlayerDefineLevelTBL()
    {
        dicData = new Dictionary<int, PlayerDefineLevelData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), dicData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefineLevelTBL");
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
            PlayerDefineLevelData info = new PlayerDefineLevelData();

            int nColumn = 0;

            // Cells are read in a fixed order. int.Parse throws on a non-numeric cell and
            // Dictionary.Add throws on a repeated ID, so either ends the load with an exception
            // rather than a false return.
            info.ID = int.Parse(szLines[nColumn++]);
            info.min = int.Parse(szLines[nColumn++]);
            info.max = int.Parse(szLines[nColumn++]);
            info.stringID = int.Parse(szLines[nColumn++]);
            info.colorID = int.Parse(szLines[nColumn++]);

            dicData.Add(info.ID, info);
        }

        tableReader.Close();

        return true;
    }

    #endregion //private MemberFunctions (LoadData)

    #region public MemberFunctions

    /// <summary>
    /// Scans the rows and returns the first whose bounds hold the level, so level 10 matches a row
    /// with min 10 and max 19. With no match it returns null and logs nothing.
    /// </summary>
    public static PlayerDefineLevelData GetData(int level)
    {
        foreach(KeyValuePair<int, PlayerDefineLevelData> _pair in Singleton<PlayerDefineLevelTBL>.Inst.dicData)
        {
            if(_pair.Value.min <= level && level <= _pair.Value.max)
            {
                return _pair.Value;
            }
        }

        return null;
    }

    #endregion //public MemberFunctions
}
