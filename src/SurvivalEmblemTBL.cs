/*
 * Maps a survival win count to an emblem through inclusive win ranges. LoadData reads each row's
 * UID, minimum and maximum wins and emblem name into a list in file order, and GetData scans that
 * list for the first row whose range contains the count, logging an error and returning null when
 * none does. The list is public but only settable here, and Destroy empties it.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : 서바이벌 훈장 TBL
//====================================================================================================
public class SurvivalEmblemData
{
    public int      UID { get; set; }
    public int      minWin { get; set; }
    public int      maxWin { get; set; }
    public string   embliemName { get; set; }

    /// <summary>
    /// Both ends are inclusive: with minWin 3 and maxWin 5, counts 3, 4 and 5 match and 6 does not.
    /// </summary>
    public bool GetIsCurrSection(int currWin)
    {
        if (this.minWin <= currWin && currWin <= this.maxWin)
            return true;
        return false;
    }
}

public class SurvivalEmblemTBL : Singleton<SurvivalEmblemTBL>, ITable
{
    //------------------------------------------------------------------------
    // Variable
    //------------------------------------------------------------------------
    public List<SurvivalEmblemData> lstData { get; private set; }

    public SurvivalEmblemTBL()
    {
        lstData = new List<SurvivalEmblemData>();
    }

    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("SurvivalEmblemTBL({0})", lstData.Count);
    }

    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "SurvivalEmblemTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        // Returns false only if the table cannot be opened; a non-numeric cell makes int.Parse
        // throw.
        if (false == tr.Open(path, file))
            return false;

        string[] dataArray;
        while (tr.ReadLine(out dataArray))
        {
            SurvivalEmblemData data = new SurvivalEmblemData();
            int i = 0;

            data.UID = int.Parse(dataArray[i++]);           // UID
            data.minWin = int.Parse(dataArray[i++]);        // 최소 승수
            data.maxWin = int.Parse(dataArray[i++]);        // 최대 승수
            data.embliemName = dataArray[i++];              // 훈장 명칭

            lstData.Add(data);
        }
        tr.Close();
        return true;
    }

    /// <summary>
    /// Linear scan in file order, so where ranges overlap the earlier row wins; with rows 0 to 2
    /// and 2 to 4, a count of 2 returns the first row.
    /// </summary>
    bool TryGetData(int winCount, out SurvivalEmblemData data)
    {
        //{ 초기 한번만 이뿌게 검사해야 하지만, 그정도로까지는 필요가 없다.
        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].GetIsCurrSection(winCount))
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    public static SurvivalEmblemData GetData(int winCount)
    {
        SurvivalEmblemData data = null;

        // On a miss data stays null, an error is logged, and that null is what the caller
        // receives.
        if (false == Inst.TryGetData(winCount, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), winCount);
        return data;
    }
}
