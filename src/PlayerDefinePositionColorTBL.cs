/*
 * Works like the pitch color table but for position. It loads grade bands (ID, inclusive min and
 * max, grade text, color number, alpha) into a list in file order. The stat lookup returns the
 * first band that contains the value, and otherwise falls back to the first row. Initialize must
 * run before GetData, or the empty list makes it return null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class PlayerDefinePositionGradeData
{
    public int uID;
    public int min;
    public int max;
    public string grade;
    public int colorNo;
    public float alpha;
}
public class PlayerDefinePositionColorTBL : Singleton<PlayerDefinePositionColorTBL>, ITable
{
    private List<PlayerDefinePositionGradeData> lstData = null;

    #region 생성자 / 소멸자

    public PlayerDefinePositionColorTBL()
    {
        lstData = new List<PlayerDefinePositionGradeData>();   
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), lstData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefinePositionColorTBL");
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
            PlayerDefinePositionGradeData info = new PlayerDefinePositionGradeData();

            int nColumn = 0;

            info.uID    = int.Parse(szLines[nColumn++]);
            info.min    = int.Parse(szLines[nColumn++]);
            info.max    = int.Parse(szLines[nColumn++]);
            info.grade  = (szLines[nColumn++]);
            info.colorNo  = int.Parse(szLines[nColumn++]);
            // Parsing with the invariant culture means the alpha cell is read with a decimal point
            // regardless of the device locale.
            info.alpha = float.Parse(szLines[nColumn++], System.Globalization.CultureInfo.InvariantCulture);
            lstData.Add(info);
        }

        tableReader.Close();

        return true;
    }

    #endregion //private MemberFunctions (LoadData)

    #region public MemberFunctions

    /// <summary>
    /// Returns the first band in file order whose min and max both bound the value. When none does,
    /// it returns the first row instead, so null comes back only when no rows were loaded. With
    /// bands 1–30 and 31–60, a value of 0 returns the 1–30 row.
    /// </summary>
    public static PlayerDefinePositionGradeData GetData(int PitchStat)
    {
        foreach (var item in Singleton<PlayerDefinePositionColorTBL>.Inst.lstData)
        {
            if( item.min <= PitchStat && item.max >= PitchStat )
            {
                return item;
            }
        }

        if( Singleton<PlayerDefinePositionColorTBL>.Inst.lstData != null && 0 < Singleton<PlayerDefinePositionColorTBL>.Inst.lstData.Count )
        {
            return Singleton<PlayerDefinePositionColorTBL>.Inst.lstData[0];
        }
        return null;
    }

    #endregion //public MemberFunctions
}
