/*
 * Loads pitch grade bands into a list in file order: ID, inclusive min and max, grade text, color
 * number and alpha. It maps a pitch stat to its band, or a band ID to its color number. GetData
 * returns null only when no rows are loaded, because a stat that matches no band falls back to the
 * first row. Initialize must run before either lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class PlayerDefinePitchGradeData
{
    public int uID;
    public int min;
    public int max;
    public string grade;
    public int colorNo;
    public float alpha;
}
public class PlayerDefinePitchColorTBL : Singleton<PlayerDefinePitchColorTBL>, ITable
{
    /// <summary>
    /// Rows are kept in a list in file order, and that order decides both which band matches first
    /// and which row is the fallback. Duplicate uIDs are not rejected.
    /// </summary>
    private List<PlayerDefinePitchGradeData> lstData = null;

    #region 생성자 / 소멸자

    public PlayerDefinePitchColorTBL()
    {
        lstData = new List<PlayerDefinePitchGradeData>();   
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), lstData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefinePitchColorTBL");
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
            PlayerDefinePitchGradeData info = new PlayerDefinePitchGradeData();

            int nColumn = 0;

            info.uID    = int.Parse(szLines[nColumn++]);
            info.min    = int.Parse(szLines[nColumn++]);
            info.max    = int.Parse(szLines[nColumn++]);
            info.grade  = (szLines[nColumn++]);
            info.colorNo  = int.Parse(szLines[nColumn++]);
            // The alpha cell is read with float.Parse under the invariant culture, so a decimal
            // point is expected whatever the device locale.
            info.alpha = float.Parse(szLines[nColumn++], System.Globalization.CultureInfo.InvariantCulture);
            lstData.Add(info);
        }

        tableReader.Close();

        return true;
    }

    #endregion //private MemberFunctions (LoadData)

    #region public MemberFunctions

    /// <summary>
    /// The first band in file order whose bounds contain the stat wins. With bands 0–49 and 50–99,
    /// a stat of 120 matches neither, so it gets the 0–49 row because that row comes first. An
    /// empty list gives null.
    /// </summary>
    public static PlayerDefinePitchGradeData GetData(int PitchStat)
    {
        foreach (var item in Singleton<PlayerDefinePitchColorTBL>.Inst.lstData)
        {
            if( item.min <= PitchStat && item.max >= PitchStat )
            {
                return item;
            }
        }

        if( Singleton<PlayerDefinePitchColorTBL>.Inst.lstData != null && 0 < Singleton<PlayerDefinePitchColorTBL>.Inst.lstData.Count )
        {
            return Singleton<PlayerDefinePitchColorTBL>.Inst.lstData[0];
        }
        return null;
    }

    /// <summary>
    /// Linear search on uID that returns the first match's color number. An unknown uID yields 0,
    /// which callers cannot tell apart from a row whose colorNo is 0.
    /// </summary>
    public static int GetColorID(int uID)
    {
        foreach (var item in Singleton<PlayerDefinePitchColorTBL>.Inst.lstData)
        {
            if (item.uID == uID)
            {
                return item.colorNo;
            }
        }
        return 0;
    }

    #endregion //public MemberFunctions
}
