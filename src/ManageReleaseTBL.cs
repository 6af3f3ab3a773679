/*
 * Loads release rows keyed by player kind and enchant, each covering a closed overall range and
 * giving a return amount, and finds the row for a given kind, enchant and overall. Rows are kept
 * in file order and searched linearly. GetData logs and returns null on a miss.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageReleaseData
{
    public int playerKind;
    public int enchant;
    public int overallMin;
    public int overallMax;
    public int releaseReturn;
}

public class ManageReleaseTBL : Singleton<ManageReleaseTBL>, ITable
{
    List<ManageReleaseData> lstData;

    public ManageReleaseTBL()
    {
        lstData = new List<ManageReleaseData>();
    }

    public override string ToString()
    {
        return string.Format("ManageReleaseTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageReleaseTBL");
    }
    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tblReader = new TableReader();
        if (tblReader.Open(path, file) == false) return false;

        string[] cols = null;
        while (true)
        {
            if (tblReader.ReadLine(out cols) == false) break;

            ManageReleaseData data = new ManageReleaseData();
            int idx = 0;
            // byte.Parse limits kind and enchant to 0–255. A larger value throws OverflowException
            // and aborts the load.
            data.playerKind = byte.Parse(cols[idx++]);
            data.enchant = byte.Parse(cols[idx++]);
            data.overallMin = int.Parse(cols[idx++]);
            data.overallMax = int.Parse(cols[idx++]);
            data.releaseReturn = int.Parse(cols[idx++]);

            lstData.Add(data);
        }

        tblReader.Close();

        return true;
    }

    bool TryGetData(int playerKind, int enchant, int overall, out ManageReleaseData data)
    {
        for (var i = 0; i < lstData.Count; i++)
        {
            ManageReleaseData temp = lstData[i];
            // Kind and enchant must match exactly, and overall must lie within both inclusive
            // bounds: a row of 60 to 69 takes 60 and 69 but not 70. The first matching row in file
            // order wins, so overlapping ranges resolve to the earlier row.
            if (temp.playerKind == playerKind && temp.enchant == enchant && temp.overallMin <= overall && overall <= temp.overallMax)
            {
                data = temp;
                return true;
            }
        }
        data = null;
        return false;
    }

    public static ManageReleaseData GetData(int playerKind, int enchant, int overall)
    {
        ManageReleaseData data = null;
        if (Singleton<ManageReleaseTBL>.Inst.TryGetData(playerKind, enchant, overall, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2},{3}) is not exists!", Singleton<ManageReleaseTBL>.Inst.ToString(), playerKind, enchant, overall);
            return null;
        }
        return data;
    }
}
