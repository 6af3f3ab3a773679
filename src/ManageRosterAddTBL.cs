/*
 * Loads roster expansion prices keyed by roster ID, each with a money price and a cash price, and
 * returns the row for an ID.
 */
using UnityEngine;
using System.Collections.Generic;


public class ManageRosterAddData
{
    public int rosterId;
    public int rosterAddMoney;
    public int rosterAddCash;
}


public class ManageRosterAddTBL : Singleton<ManageRosterAddTBL>, ITable
{
    Dictionary<int, ManageRosterAddData> dicData;

    public ManageRosterAddTBL()
    {
        dicData = new Dictionary<int, ManageRosterAddData>();
    }

    public override string ToString()
    {
        return string.Format("ManageRosterAddTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageRosterAddTBL");
    }
    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tblReader = new TableReader();
        if (tblReader.Open(path, file) == false) return false;

        string[] cols = null;
        while (true)
        {
            if (tblReader.ReadLine(out cols) == false) break;

            ManageRosterAddData data = new ManageRosterAddData();
            int idx = 0;
            data.rosterId = int.Parse(cols[idx++]);
            data.rosterAddMoney = int.Parse(cols[idx++]);
            data.rosterAddCash = int.Parse(cols[idx++]);

            // rosterId is the dictionary key, so a repeated ID makes Add throw and stops the load.
            dicData.Add(data.rosterId, data);
        }

        tblReader.Close();

        return true;
    }

    public static ManageRosterAddData GetData(int rosterAddID)
    {
        ManageRosterAddData data = null;
        // An unknown ID is logged and yields null, so callers must check the result before reading
        // the prices.
        if (Singleton<ManageRosterAddTBL>.Inst.dicData.TryGetValue(rosterAddID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<ManageRosterAddTBL>.Inst.ToString(), rosterAddID);
        }
        return data;
    }
}
