/*
 * Loads per-slot cost rows for staff training into a list in file order and answers lookups by
 * slot count. Initialize fills the list and Destroy clears it; loading again without Destroy
 * appends a second copy of every row.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaffTrainingOpenCostData
{
    public int slotCount;

    public E_GAME_MONEY moneyType;
    public int moneyValue;
}

public class StaffTrainingOpenCostTBL : Singleton<StaffTrainingOpenCostTBL>, ITable
{
    private List<StaffTrainingOpenCostData> lstData;

    public StaffTrainingOpenCostTBL()
    {
        lstData = new List<StaffTrainingOpenCostData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", GetType().Name, lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", GetType().Name);
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file)) { return false; }

        string[] token;
        while (reader.ReadLine(out token))
        {
            StaffTrainingOpenCostData data = new StaffTrainingOpenCostData();

            int idx = 0;
            {
                data.slotCount = int.Parse(token[idx++]);
                // The money column is cast straight to E_GAME_MONEY, so any integer is accepted
                // here.
                data.moneyType = (E_GAME_MONEY)int.Parse(token[idx++]);
                data.moneyValue = int.Parse(token[idx++]);
            }

            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    public static StaffTrainingOpenCostData GetData(int slotCount)
    {
        // Linear scan in file order: the first row with that slotCount wins, and null comes back
        // without any log when none matches.
        for (int i = 0; i < Inst.lstData.Count; ++i)
        {
            if (Inst.lstData[i].slotCount == slotCount)
                return Inst.lstData[i];
        }
        return null;
    }
}
