/*
 * Loads new-daily gift rows and groups them into lists keyed by NewDailyData.GetKey(term, type).
 * Within a group the rows stay in file order, and GetData picks an entry by its 1-based position.
 * The file must therefore list each group's days in order. dataCnt counts rows across all groups
 * and is what ToString reports.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class NewDailyGiftTBLData
{
    public int nTerm;
    public int nType;
    public int nDay;
    public int nItemUID;
    public int nItemValue;
    /// <summary>
    /// isCheck is not read from the file, so it stays false after loading.
    /// </summary>
    public bool isCheck;
}

public class NewDailyGiftTBL : Singleton<NewDailyGiftTBL>, ITable
{
    Dictionary<int, List<NewDailyGiftTBLData>> dicData = new Dictionary<int, List<NewDailyGiftTBLData>>();
    int dataCnt = 0;

    public override string ToString()
    {
        return string.Format("NewDailyGiftTBL({0})", dataCnt);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "DailyNewGiftTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    /// <summary>
    /// Returns false when the group exists and writes the group's size into cnt. Returns true and
    /// leaves cnt untouched when the group does not exist.
    /// </summary>
    public bool GetCount(int term, int userType, ref int cnt)
    {
        int key = NewDailyData.GetKey(term, userType);
        if (dicData.ContainsKey(key))
        {
            cnt = dicData[key].Count;
            return false;
        }

        return true;
    }

    /// <summary>
    /// day is a 1-based position in the list, not a match on nDay. Day 1 gives index 0, and day 0
    /// or a day past the group's count gives null.
    /// </summary>
    public NewDailyGiftTBLData GetData(int term, int userType, int day)
    {
        int key = NewDailyData.GetKey(term, userType);
        if (!dicData.ContainsKey(key))
            return null;

        if (day < 1 || dicData[key].Count < day)
            return null;

        return dicData[key][day - 1];
    }

    /// <summary>
    /// Returns the group's live list, or null when no row used that term and user type.
    /// </summary>
    public List<NewDailyGiftTBLData> GetListData(int term, int userType)
    {
        int key = NewDailyData.GetKey(term, userType);
        if (!dicData.ContainsKey(key))
            return null;

        return dicData[key];
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file)) return false;

        string[] result = null;
        while (reader.ReadLine(out result))
        {
            NewDailyGiftTBLData data = new NewDailyGiftTBLData();                

            int i = 0;

            data.nTerm = int.Parse(result[i++]);
            data.nType = int.Parse(result[i++]);
            data.nDay = int.Parse(result[i++]);
            data.nItemUID = int.Parse(result[i++]);
            data.nItemValue = int.Parse(result[i++]);

            AddData(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// Creates the group's list the first time its key appears, then appends the row, so rows stay
    /// in file order within each group.
    /// </summary>
    void AddData(NewDailyGiftTBLData data)
    {
        if (null == data)
            return;

        int key = NewDailyData.GetKey(data.nTerm, data.nType);
        if (!dicData.ContainsKey(key))
            dicData.Add(key, new List<NewDailyGiftTBLData>());

        dicData[key].Add(data);
        dataCnt += 1;
    }
}
