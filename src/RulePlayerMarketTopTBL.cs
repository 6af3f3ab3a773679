/*
 * Loads market top entries into a list in file order: an ID, a skipped description, and two type
 * numbers. GetData finds an entry by exact ID with a linear search and returns null, with no log,
 * when nothing matches. Initialize must run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RulePlayerMarketTopData
{
    public int uid;
    public int topType1;
    public int topType2;

    /// <summary>
    /// True only when both type numbers are positive. A row with either type at 0 or below counts
    /// as invalid.
    /// </summary>
    public bool isValid { get { return (0 < this.topType1 && 0 < this.topType2) ? true : false; } }
}
public class RulePlayerMarketTopTBL : Singleton<RulePlayerMarketTopTBL>, ITable
{
    private List<RulePlayerMarketTopData> lstData = null;

    #region 생성자 / 소멸자

    public RulePlayerMarketTopTBL()
    {
        lstData = new List<RulePlayerMarketTopData>();   
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), lstData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "RulePlayerMarketTopTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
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
            RulePlayerMarketTopData info = new RulePlayerMarketTopData();

            int nColumn = 0;

            info.uid               = int.Parse(szLines[nColumn++]);
            // Column 1 is a description and is not stored.
            nColumn++;  //Desc
            info.topType1          = int.Parse(szLines[nColumn++]);
            info.topType2          = int.Parse(szLines[nColumn++]);

            lstData.Add(info);
        }

        tableReader.Close();

        return true;
    }

	#endregion //private MemberFunctions (LoadData)

	#region public MemberFunctions

    /// <summary>
    /// Returns the first entry whose uid matches, so later rows that reuse a uid are never found.
    /// </summary>
    private bool TryGetData(int uid, out RulePlayerMarketTopData data)
    {
        for (int i = 0; i < lstData.Count; ++i)
        {
            if (lstData[i].uid == uid)
            {
                data = lstData[i];
                return true;
            }
        }
        data = null;

        return false;
    }

    public static RulePlayerMarketTopData GetData(int uid)
    {
        RulePlayerMarketTopData data = null;
        // The empty branch makes a miss silent: callers receive null and must check for it
        // themselves.
        if (!Singleton<RulePlayerMarketTopTBL>.Inst.TryGetData(uid, out data))
        {
        }

        return data;
    }

    #endregion //public MemberFunctions
}
