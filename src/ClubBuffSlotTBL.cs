/*
 * Loads club buff slot expansion costs from ClubBuffSlotTBL into a dictionary keyed by slotCount
 * and tracks the highest slotCount seen. GetData returns the cost row for a slot count, or logs an
 * error and returns null when that count is absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubBuffSlotData
{
    public int slotCount;
    public int extendCount;
    public int point;
    public int cash;
    public int clubGold;
}

public class ClubBuffSlotTBL : Singleton<ClubBuffSlotTBL>, ITable
{
    private Dictionary<int, ClubBuffSlotData> dicData;
    public int length           { get { return (dicData != null) ? dicData.Count : 0; } }
    /// <summary>
    /// Highest slotCount in the loaded table; it stays 0 when the table has no lines.
    /// </summary>
    public int maxSlotcount     { get; private set; }

    public ClubBuffSlotTBL()
    {
        dicData = new Dictionary<int, ClubBuffSlotData>();
    }

    public override string ToString()
    {
        return string.Format("ClubBuffSlotTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ClubBuffSlotTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader T = new TableReader();

        if (!T.Open(path, file, false))
            return false;

        // Reset before reading so that a reload recomputes the maximum from this file alone; for
        // example, rows with slot counts 1, 2 and 4 leave it at 4.
        maxSlotcount = 0;
        while (T.ReadLine(out string[] data))
        {
            ClubBuffSlotData tblData = new ClubBuffSlotData();
            int index                = 0;

            tblData.slotCount        = int.Parse(data[index++]);
            tblData.extendCount      = int.Parse(data[index++]);
            tblData.point            = int.Parse(data[index++]);
            tblData.cash             = int.Parse(data[index++]);
            tblData.clubGold         = int.Parse(data[index++]);

            if (maxSlotcount < tblData.slotCount)
            {
                maxSlotcount = tblData.slotCount;
            }

            // slotCount is the key, so two lines with the same slotCount make Add throw.
            dicData.Add(tblData.slotCount, tblData);
        }

        T.Close();

        return true;
    }

    public static ClubBuffSlotData GetData(int uID)
    {
        ClubBuffSlotData data = null;
        if (!Inst.dicData.TryGetValue(uID, out data))
        {
            Debug.LogErrorFormat("NOT Found Data :: ClubBuffSlotTBL ({0})", uID);
            return null;
        }

        return data;
    }
}
