/*
 * Loads inventory expansion rows of type, count, increase and cost, and looks up a row by count
 * and type. Initialize fills the list in file order and Destroy clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageInventoryTBLData
{
    public int type;
    public int Num;
    public int IncreaseNum;
    public int Cost;
    
}

public class ManageInventoryTBL : Singleton<ManageInventoryTBL>, ITable
{
    /// <summary>
    /// Created by its field initializer, so it exists before Initialize. Calling Initialize twice
    /// without Destroy appends every row a second time.
    /// </summary>
    private List<ManageInventoryTBLData> lstData = new List<ManageInventoryTBLData>();

    public override string ToString()
    {
        return string.Format("ManageInventoryTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageInventoryTBL");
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

            ManageInventoryTBLData data = new ManageInventoryTBLData();
            int idx = 0;
            data.type = int.Parse(cols[idx++]);
            data.Num = int.Parse(cols[idx++]);
            data.IncreaseNum = int.Parse(cols[idx++]);
            data.Cost = int.Parse(cols[idx++]);

            lstData.Add(data);
        }

        tblReader.Close();

        return true;
    }

    ManageInventoryTBLData TryGetData(int num, int type)
    {
        foreach (var temp in lstData)
        {
            // Linear scan in which the first row with the same Num and type wins, so later
            // duplicates are never returned.
            if (temp.Num == num && temp.type == type)
            {
                return temp;
            }
        }
        return null;
    }

    public static ManageInventoryTBLData GetCost(int num ,int type)
    {
        // Returns the whole row, not only Cost, or null when no row matches. No error is logged.
        return Singleton<ManageInventoryTBL>.Inst.TryGetData(num, type); 
    }

}
