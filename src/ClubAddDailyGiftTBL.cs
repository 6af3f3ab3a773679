/*
 * Loads club daily gift rewards from ClubAddDailyGiftTBL into a list, one row per club member
 * count. The static GetGiftData matches a count exactly and GetGiftDataList exposes all rows; both
 * read the singleton instance that Initialize fills.
 */
using System.Collections.Generic;

public class ClubAddDailyGiftData
{
    public int personCount;           // 클럽 인원
    public int rewardItem;            // 보상 아이템
    public int rewardItemCount;       // 보상 아이템 개수
}

public class ClubAddDailyGiftTBL : Singleton<ClubAddDailyGiftTBL>, ITable
{
    private List<ClubAddDailyGiftData> lstData;

    public ClubAddDailyGiftTBL()
    {
        lstData = new List<ClubAddDailyGiftData>();
    }

    public override string ToString()
    {
        return string.Format("ClubAddDailyGiftTBL{0}", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ClubAddDailyGiftTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Each line supplies personCount, rewardItem and rewardItemCount in that order, and rows keep
    /// their file order.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader T = new TableReader();

        if (!T.Open(path, file, false))
            return false;

        while (T.ReadLine(out string[] data))
        {
            ClubAddDailyGiftData tblData = new ClubAddDailyGiftData();
            int index 					 = 0;

            tblData.personCount 		 = int.Parse(data[index++]);
            tblData.rewardItem 			 = int.Parse(data[index++]);
            tblData.rewardItemCount 	 = int.Parse(data[index++]);

            lstData.Add(tblData);
        }

        T.Close();

        return true;
    }

    /// <summary>
    /// Matches exactly only: a count that falls between two listed counts, such as 7 when the table
    /// has 5 and 10, returns null.
    /// </summary>
    public static ClubAddDailyGiftData GetGiftData(int personCount)
    {
        foreach (ClubAddDailyGiftData data in Inst.lstData)
        {
            if (data.personCount == personCount)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the internal list itself, so callers see later loads and see Destroy clearing it.
    /// </summary>
    public static List<ClubAddDailyGiftData> GetGiftDataList()
    {
        return Inst.lstData;
    }
}
