/*
 * Loads club donation options from ClubDonateTBL into a list, each with a unit and two reward
 * pairs. GetMoneyList returns every row that shares a uID, while GetMoneyData returns only the
 * first row with a given id.
 */
using System.Collections.Generic;

public class ClubDonateData
{
    public int uID;
    public int unit;
    public int unitDesc;
    public int rewardID1;
    public int rewardValue1;
    public int rewardID2;
    public int rewardValue2;
}

public class ClubDonateTBL : Singleton<ClubDonateTBL>, ITable
{
    private List<ClubDonateData> lstData;

    public ClubDonateTBL()
    {
        lstData = new List<ClubDonateData>();
    }

    public override string ToString()
    {
        return string.Format("ClubDonateTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ClubDonateTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Seven columns per line, from uID through rewardValue2. Several lines may share a uID, and
    /// GetMoneyList gathers all of them.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader T = new TableReader();

        if (!T.Open(path, file, false))
        {
            return false;
        }

        while (T.ReadLine(out string[] data))
        {
            ClubDonateData tblData = new ClubDonateData();
            int index = 0;

            tblData.uID				= int.Parse(data[index++]);
            tblData.unit			= int.Parse(data[index++]);
            tblData.unitDesc		= int.Parse(data[index++]);
            tblData.rewardID1		= int.Parse(data[index++]);
            tblData.rewardValue1	= int.Parse(data[index++]);
            tblData.rewardID2		= int.Parse(data[index++]);
            tblData.rewardValue2	= int.Parse(data[index++]);

            lstData.Add(tblData);
        }

        T.Close();

        return true;
    }

    /// <summary>
    /// Builds a new list on each call, so an unmatched uID gives an empty list rather than null.
    /// Null entries are skipped before the uID test.
    /// </summary>
    public static List<ClubDonateData> GetMoneyList(int uID)
    {
        List<ClubDonateData> tempVar = new List<ClubDonateData>();
        for (int i = 0; i < Inst.lstData.Count; i++)
        {
            if (null == Inst.lstData[i])
                continue;

            if (uID == Inst.lstData[i].uID)
            {
                tempVar.Add(Inst.lstData[i]);
            }
        }

        return tempVar;
    }

    /// <summary>
    /// goodsID is compared with uID, so when several rows share that uID only the first in file
    /// order is returned; null means no row matched.
    /// </summary>
    public static ClubDonateData GetMoneyData(int goodsID)
    {
        for (int i = 0; i < Inst.lstData.Count; i++)
        {
            if (null == Inst.lstData[i])
                continue;

            if (goodsID == Inst.lstData[i].uID)
            {
                return Inst.lstData[i];
            }
        }
        return null;
    }
}
