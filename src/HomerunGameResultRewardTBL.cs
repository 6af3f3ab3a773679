/*
 * Loads reward rows of point range, item and amount from the "HomerunGameResultRewardTBL" table
 * into a list. It maps a game point total to the reward item of the first row whose inclusive
 * range contains it. Initialize must run before GetRewardItemData, which reads the singleton's
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary> 홈런 게임 결과 보상 테이블 </summary>
public class HomerunGameResultRewardTBL : Singleton<HomerunGameResultRewardTBL>, ITable
{
    List<HomerunGameResultRewardData> lstData;

    public HomerunGameResultRewardTBL()
    {
        lstData = new List<HomerunGameResultRewardData>();
    }

    public string ToString() { return string.Format("HomerunGameResultRewardTBL({0})", lstData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "HomerunGameResultRewardTBL");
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
        // Each row must hold four integer columns in this order. int.Parse throws on non-numeric
        // text, and the rows read so far stay in the list.
        while (reader.ReadLine(out lines))
        {
            HomerunGameResultRewardData data = new HomerunGameResultRewardData();
            int index = 0;

            data.pointMin = int.Parse(lines[index++]);
            data.pointMax = int.Parse(lines[index++]);
            data.rewardItem = int.Parse(lines[index++]);
            data.rewardItem_Value = int.Parse(lines[index++]);

            lstData.Add(data);
        }
        reader.Close();

        return true;
    }

    public static bool GetRewardItemData( int point, out ItemUnitEx itemData )
    {
        foreach ( HomerunGameResultRewardData data in Singleton<HomerunGameResultRewardTBL>.Inst.lstData)
        {
            // Bounds are inclusive and rows are checked in file order, so with rows 0–999 and
            // 1000–1999 a point of 1000 picks the second row.
            if( data.pointMin <= point && data.pointMax >= point )
            {
                itemData = new ItemUnitEx( data.rewardItem, data.rewardItem_Value );
                return true;
            }
        }

        Debug.LogErrorFormat("[TBL] {0} : data( point:{1} ) is not exists!", Singleton<HomerunGameResultRewardTBL>.Inst.ToString()
            , point );
        itemData = null;
        return false;
    }
}
