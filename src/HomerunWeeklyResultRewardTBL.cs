using UnityEngine;
using System.Collections.Generic;

/// <summary> 홈런 주간 결과 보상 테이블 데이터 </summary>
public class HomerunWeeklyResultRewardData
{
    /// <summary> 최소 등수 </summary>
    public int rankingMIN;
    /// <summary> 최대 등수 </summary>
    public int rankingMAX;
    /// <summary> 보상 - 골드 </summary>
    public int rewardMoney;
    /// <summary> 보상 - 카드 </summary>
    public int rewardItem;
    /// <summary> 보상 - 카드 개수 </summary>
    public int rewardItem_Value;
    /// <summary> 보상 - 카드2 </summary>
    public int rewardItem2;
    /// <summary> 보상 - 카드2 개수 </summary>
    public int rewardItem2_Value;
}

/// <summary> 홈런 주간 결과 보상 테이블 </summary>
public class HomerunWeeklyResultRewardTBL : Singleton<HomerunWeeklyResultRewardTBL>, ITable
{
    List<HomerunWeeklyResultRewardData> lstData;

    public HomerunWeeklyResultRewardTBL()
    {
        lstData = new List<HomerunWeeklyResultRewardData>();
    }

    public string ToString() { return string.Format("HomerunWeeklyResultRewardTBL({0})", lstData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "HomerunWeeklyResultRewardTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] lines;
        while (reader.ReadLine(out lines))
        {
            HomerunWeeklyResultRewardData data = new HomerunWeeklyResultRewardData();
            int index = 0;
            
            data.rankingMIN = int.Parse(lines[index++]);
            data.rankingMAX = int.Parse(lines[index++]);

            data.rewardMoney = int.Parse(lines[index++]);
            data.rewardItem = int.Parse(lines[index++]);
            data.rewardItem_Value = int.Parse(lines[index++]);
            data.rewardItem2 = int.Parse(lines[index++]);
            data.rewardItem2_Value = int.Parse(lines[index++]);

            lstData.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary> 지정범위 보상 아이템 데이터 가져오기 </summary>
    /// <param name="rank">랭킹</param>
    public static HomerunWeeklyResultRewardData GetRewardItemData(int rank)
    {
        foreach(HomerunWeeklyResultRewardData data in Singleton<HomerunWeeklyResultRewardTBL>.Inst.lstData)
        {
            // Inclusive rank range. For example, rankingMIN 1 and rankingMAX 3 cover ranks 1, 2
            // and 3, and the first matching row wins.
            if (data.rankingMIN <= rank && data.rankingMAX >= rank)
                return data;
        }

        Debug.LogErrorFormat("[TBL] {0} : data( rank:{1} ) is not exists!", Singleton<HomerunWeeklyResultRewardTBL>.Inst.ToString()
            , rank);
        return null;
    }

    /// <summary> 보상 아이템 데이터 리스트 가져오기 </summary>
    public static List<HomerunWeeklyResultRewardData> GetRewardItemDataList()
    {
        // This returns the live list, so any change a caller makes also changes what lookups see.
        return Singleton<HomerunWeeklyResultRewardTBL>.Inst.lstData;
    }
}
