/*
 * Maps a finishing rank to a reward bundle. Each row gives a rank range and five item UID and
 * count pairs; LoadData builds a SurvivalRankRewardData per row, collects them, then sorts the
 * list by each range's lower bound. GetData returns the first sorted entry whose inclusive range
 * holds the rank, or logs and returns null, and GetDataList exposes the sorted list itself.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : 서바이벌 순위 별 보상 TBL
//====================================================================================================
public class SurvivalRankRewardData
{
    public int          min;            // 최소 등수
    public int          max;            // 최대 등수
    public ItemUnits    itemUnits;      // 보상 아이템들

    public SurvivalRankRewardData()
    {
        itemUnits = new ItemUnits(5);
    }

    /// <summary>
    /// True when the entry spans several ranks, such as min 4 and max 10; a single-rank entry has
    /// min equal to max.
    /// </summary>
    public bool isRangeRank
    {
        get { return min != max; }
    }

    public bool IsEqualsData(int rank)
    {
        if (min <= rank && rank <= max)
            return true;
        return false;
    }

    /// <summary>
    /// Orders only by min; entries with equal min compare as equal, and List.Sort does not keep
    /// their file order.
    /// </summary>
    public static int CompareByRank(SurvivalRankRewardData left, SurvivalRankRewardData right)
    {
        if (left.min > right.min)
            return 1;
        else if (left.min < right.min)
            return -1;
        return 0;
    }
}

public class SurvivalRankRewardTBL : Singleton<SurvivalRankRewardTBL>, ITable
{
    public List<SurvivalRankRewardData> lstData { get; private set; }

    public SurvivalRankRewardTBL()
    {
        this.lstData = new List<SurvivalRankRewardData>();
    }

    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("SurvivalRankRewardTBL({0})", lstData.Count);
    }

    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "SurvivalRankRewardTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, file))
            return false;

        string[] dataArray;
        while (tr.ReadLine(out dataArray))
        {
            SurvivalRankRewardData data = new SurvivalRankRewardData();
            int i = 0;

            data.min = int.Parse(dataArray[i++]);          // 최소 등수
            data.max = int.Parse(dataArray[i++]);          // 최대 등수

            // Exactly five UID and count pairs per row, so each row needs 2 + 10 = 12 columns or
            // indexing throws.
            for (int j = 0; j < 5; ++j)
            {
                int itemUID = int.Parse(dataArray[i++]);    // 보상 아이템

                int itemCount = int.Parse(dataArray[i++]);  // 보상 아이템 개수

                data.itemUnits.Add(new ItemUnit(itemUID, itemCount));
            }

            lstData.Add(data);
        }

        // Sorting after all rows are in makes TryGetData's first match the entry with the lowest
        // min among overlapping ranges.
        lstData.Sort(SurvivalRankRewardData.CompareByRank);
        tr.Close();
        return true;
    }

    bool TryGetData(int rankNo, out SurvivalRankRewardData data)
    {
        //{ 초기에 한번 이쁘게 설정하는게 효율적이지만, 그 정도는 아니니 폐기.
        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].IsEqualsData(rankNo))
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    public static SurvivalRankRewardData GetData(int rankNo)
    {
        SurvivalRankRewardData data = null;

        // For a rank no entry covers, an error is logged and null returned.
        if (false == Inst.TryGetData(rankNo, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), rankNo);
        return data;
    }


    public static List<SurvivalRankRewardData> GetDataList()
    {
        // Returns the live sorted list, not a copy.
        return Inst.lstData;
    }
}
