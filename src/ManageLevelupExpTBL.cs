/*
 * Loads per-kind tables of the experience needed for each level, groups them by player kind, sorts
 * each group by level and fills in running totals, then answers level and experience queries. Each
 * ManageLevelupExpList also records the highest level seen for each break value, which caps levels
 * in the queries. GetDataList logs and returns null for an unknown kind, and callers turn that
 * into defaults of 20 for the cap, 1 for a level and 0 for experience. Totals exist only after
 * LoadData has called the sort step.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageLevelupExpData
{
	public int playerKind;
	public int breakBase;
	public int level;
	public int levelupNeedExp;
	public int levelupTotalExp;

    /// <summary>
    /// Orders rows by level ascending. Equal levels compare as 0, and List.Sort is not guaranteed
    /// to keep their file order.
    /// </summary>
    public static int Compare(ManageLevelupExpData left, ManageLevelupExpData right)
    {
        if (left.level > right.level) return 1;
        if (left.level < right.level) return -1;
        return 0;
    }
}
public class ManageLevelupExpList
{
    public int playerKind { get; private set; }
    public List<ManageLevelupExpData> lstData { get; private set; }
    public Dictionary<int, int> dicMaxLevel { get; private set; }

    public ManageLevelupExpList(int kind)
    {
        playerKind = kind;
        lstData = new List<ManageLevelupExpData>();
        dicMaxLevel = new Dictionary<int, int>();
    }

    /// <summary>
    /// Keeps dicMaxLevel at the highest level for each breakBase: adding levels 5, 10 and 7 for one
    /// breakBase leaves 10.
    /// </summary>
    public void Add(ManageLevelupExpData data)
    {
        int maxLevel = 0;
        if(dicMaxLevel.TryGetValue(data.breakBase, out maxLevel))
        {
            if(maxLevel < data.level)
                dicMaxLevel[data.breakBase] = data.level;
        }
        else
        {
            dicMaxLevel.Add(data.breakBase, data.level);
        }
        lstData.Add(data);
    }

    /// <summary>
    /// Returns 20 both when the dictionary is empty and when breakValue has no entry.
    /// </summary>
    public int GetMaxLevel(int breakValue)
    {
        if(dicMaxLevel != null && 0 < dicMaxLevel.Count)
        {
            int maxLevel = 1;
            if(dicMaxLevel.TryGetValue(breakValue, out maxLevel))
            {
                return maxLevel;
            }
        }
        return 20;
    }

    /// <summary>
    /// Must run after every row of the kind has been added. Each total includes the row's own need:
    /// needs of 100, 150 and 200 at levels 1–3 give totals of 100, 250 and 450. Rows of every
    /// breakBase share one running sum.
    /// </summary>
    public void Sort_And_CalculateTotalExp()
    {
        lstData.Sort(ManageLevelupExpData.Compare);
        int total = 0;
        foreach (var data in lstData)
        {
            total += data.levelupNeedExp;
            data.levelupTotalExp = total;
        }
    }

}

public class ManageLevelupExpTBL : Singleton<ManageLevelupExpTBL>, ITable
{
	Dictionary<int, ManageLevelupExpList> dicData;
    public ManageLevelupExpTBL()
	{
        dicData = new Dictionary<int, ManageLevelupExpList>();
	}

    public override string ToString()
    {
        return string.Format("ManageLevelupExpTBL({0})", dicData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", "ManageLevelupExpTBL");
	}
	public void Destroy()
	{
		dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tblReader = new TableReader();
        if (tblReader.Open(path, file) == false) return false;

        int lstKey = 0;
        ManageLevelupExpList lstData = null;

        string[] cols = null;
        while (true)
        {
            if (tblReader.ReadLine(out cols) == false) break;

            ManageLevelupExpData data = new ManageLevelupExpData();
            int idx = 0;
            data.playerKind = int.Parse(cols[idx++]);
            data.breakBase = int.Parse(cols[idx++]);
            data.level = int.Parse(cols[idx++]);
            data.levelupNeedExp = int.Parse(cols[idx++]);
            data.levelupTotalExp = 0;

            // AddData keeps lstKey and lstData between rows, so consecutive rows of one kind skip
            // the dictionary lookup.
            AddData(data, ref lstKey, ref lstData);
        }

        Sort_And_CalculateTotalExp();
        
        tblReader.Close();

        return true;
    }

    void AddData(ManageLevelupExpData data, ref int lstKey, ref ManageLevelupExpList lstData)
    {
        // lstData is null on the first row, which forces a lookup even when the kind is 0 and so
        // equals the starting lstKey. A kind that reappears later in the file finds its existing
        // list instead of getting a new one.
        if (lstData == null || lstKey != data.playerKind)
        {
            lstKey = data.playerKind;
            if (dicData.TryGetValue(lstKey, out lstData) == false)
            {
                lstData = new ManageLevelupExpList(lstKey);
                dicData.Add(lstKey, lstData);
            }
        }
        lstData.Add(data);
    }

    void Sort_And_CalculateTotalExp()
    {
        foreach (var pair in dicData)
        {
            pair.Value.Sort_And_CalculateTotalExp();
        }
    }

    public static ManageLevelupExpList GetDataList(int playerKind)
    {
        ManageLevelupExpList data = null;
        if(Singleton<ManageLevelupExpTBL>.Inst.dicData.TryGetValue(playerKind, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<ManageLevelupExpTBL>.Inst.ToString(), playerKind);
        }
        return data;
    }

	public static ManageLevelupExpData GetData(int playerKind, int level, int breakVal)
	{
        var dataList = GetDataList(playerKind);
        if(dataList != null)
        {
            // A level above the cap for breakVal returns null without logging.
            if(dataList.GetMaxLevel(breakVal) < level)
            {
                return null;
            }

            // breakVal only sets the cap. The first row with this level is returned whatever its
            // breakBase.
            foreach (var data in dataList.lstData)
            {
                if (data.level == level)
                    return data;
            }
        }

		// Reached when the level is missing or the kind is unknown. An unknown kind logs twice,
		// once here and once in GetDataList.
		Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<ManageLevelupExpTBL>.Inst.ToString(), playerKind, level);
		return null;
	}

    public static int GetMaxPlayerLevel(int playerKind, int breakValue)
    {
        var dataList = GetDataList(playerKind);
        if (dataList == null)
            return 20;

        return dataList.GetMaxLevel(breakValue);
    }

    public static int GetLevelByTotalExp(int playerKind, int exp, int breakVal)
    {
        var dataList = GetDataList(playerKind);
        if (dataList == null)
            return 1;

        int maxLevel = GetMaxPlayerLevel(playerKind, breakVal);

        int findLevel = 1;
        // Scans every row and keeps the last level whose total is within exp. With totals of 100,
        // 250 and 450, exp 260 gives level 2 and exp 50 leaves level 1. The result is then clamped
        // to the cap.
        for (int i = 0; i < dataList.lstData.Count; i++)
        {
            var cur = dataList.lstData[i];
            if (exp >= cur.levelupTotalExp)
                findLevel = cur.level;
        }

        return (maxLevel < findLevel) ? maxLevel : findLevel;
    }

    public static int GetTotalExpByLevel(int playerKind, int level)
    {
        var dataList = GetDataList(playerKind);
        if (dataList == null)
            return 0;

        // Returns the running total at the first row of this level, or 0 when the kind or the
        // level is absent.
        for (int i = 0; i < dataList.lstData.Count; i++)
        {
            var cur = dataList.lstData[i];
            if (level == cur.level)
                return cur.levelupTotalExp;
        }

        return 0;
    }
}
