/*
 * Loads the club daily gift calendar from ClubDailyGiftTBL, one row per month and day, each with
 * an experience item and a reward item. GetReward finds the row for a date and logs an error when
 * that date is missing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubDailyGiftData
{
    public int month;
    public int day;
    public int expUID;
    public int expCount;
    public int rewardItem;
    public int rewardItemCount;
}

public class ClubDailyGiftTBL : Singleton<ClubDailyGiftTBL>, ITable
{
    private List<ClubDailyGiftData> lstData;

    public ClubDailyGiftTBL()
    {
        lstData = new List<ClubDailyGiftData>();
    }

    public override string ToString()
    {
        return string.Format("ClubDailyGiftTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ClubDailyGiftTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader T = new TableReader();

        if (!T.Open(path, file, false))
            return false;

        // Columns are month, day, expUID, expCount, rewardItem and rewardItemCount. Rows are kept
        // in file order, and nothing rejects two rows with the same date.
        while (T.ReadLine(out string[] data))
        {
            ClubDailyGiftData tblData = new ClubDailyGiftData();
            int index = 0;

            tblData.month 				= int.Parse(data[index++]);
            tblData.day 				= int.Parse(data[index++]);
            tblData.expUID 				= int.Parse(data[index++]);
            tblData.expCount 			= int.Parse(data[index++]);
            tblData.rewardItem 			= int.Parse(data[index++]);
            tblData.rewardItemCount 	= int.Parse(data[index++]);

            lstData.Add(tblData);
        }

        T.Close();

        return true;
    }

    /// <summary>
    /// Both month and day must match; for month 2, day 30 with no such row, the error is logged and
    /// null returned. If a date appears twice, the first row wins.
    /// </summary>
    public static ClubDailyGiftData GetReward(int month, int day)
    {
        foreach (ClubDailyGiftData reward in Inst.lstData)
        {
            if (month == reward.month && day == reward.day)
            {
                return reward;
            }
        }
        Debug.LogErrorFormat("NOT Found Data : ClubDailyTBL (month : {0} / day : {1})", month, day);
        return null;
    }
}
