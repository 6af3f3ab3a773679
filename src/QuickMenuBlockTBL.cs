/*
 * Loads scene type and sub-scene number pairs into a list. IsExistInList answers whether a given
 * pair appears, and GetData hands out the list itself. Initialize must run before IsExistInList,
 * or the empty list makes every query false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class QuickMenuBlockData
{
    public SceneType sceneType;
    public int subSceneType;
}
public class QuickMenuBlockTBL : Singleton<QuickMenuBlockTBL>, ITable
{
    private List<QuickMenuBlockData> lstData = null;

    #region 생성자 / 소멸자

    public QuickMenuBlockTBL()
    {
        lstData = new List<QuickMenuBlockData>();   
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), lstData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMenuBlockTBL");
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
            QuickMenuBlockData info = new QuickMenuBlockData();
            
            int nColumn = 0;
            int sceneType = int.Parse(szLines[nColumn++]);
            // The integer is cast to SceneType without any range check, so a number with no
            // matching enum member is stored as is.
            info.sceneType    = (SceneType)sceneType;
            info.subSceneType = int.Parse(szLines[nColumn++]);
            
            lstData.Add(info);
        }

        tableReader.Close();
        
        return true;
    }

    #endregion //private MemberFunctions (LoadData)

    #region public MemberFunctions

    /// <summary>
    /// Linear scan that needs both the scene type and the sub-scene number to match. A duplicate
    /// pair in the table changes nothing, because the first hit returns true.
    /// </summary>
    public static bool IsExistInList(SceneType sceneType, int subSceneType)
    {
        foreach(QuickMenuBlockData data in Singleton<QuickMenuBlockTBL>.Inst.lstData)
        {
            if(data.sceneType == sceneType && data.subSceneType == subSceneType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the table's own list rather than a copy. Adding or removing entries through it
    /// changes what IsExistInList sees, and Destroy clears it for every holder.
    /// </summary>
    public static List<QuickMenuBlockData> GetData()
    {
        return Singleton<QuickMenuBlockTBL>.Inst.lstData;
    }
    #endregion //public MemberFunctions
}
