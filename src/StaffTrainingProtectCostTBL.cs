/*
 * Loads cost rows identified by position, training type and protect count into a list in file
 * order, and finds one by matching all three. Initialize must run before GetData, and Destroy
 * clears the rows. A second Initialize without Destroy appends duplicates, and lookups then still
 * return the earlier copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaffTrainingProtectCostData
{
    public int position;
    public StaffTrainingType trainingType;
    public int protectCount;

    public E_GAME_MONEY moneyType;
    public int moneyValue;
}

public class StaffTrainingProtectCostTBL : Singleton<StaffTrainingProtectCostTBL>, ITable
{
    private List<StaffTrainingProtectCostData> lstData;

    public StaffTrainingProtectCostTBL()
    {
        lstData = new List<StaffTrainingProtectCostData>();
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
            StaffTrainingProtectCostData data = new StaffTrainingProtectCostData();

            int idx = 0;
            {
                data.position = int.Parse(token[idx++]);
                // Both enum casts take the raw integer without any range check.
                data.trainingType = (StaffTrainingType)int.Parse(token[idx++]);
                data.protectCount = int.Parse(token[idx++]);

                data.moneyType = (E_GAME_MONEY)int.Parse(token[idx++]);
                data.moneyValue = int.Parse(token[idx++]);
            }

            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    public static StaffTrainingProtectCostData GetData(int position, StaffTrainingType tType, int protectCount)
    {
        // Scans in file order and returns the first row whose three fields all equal the
        // arguments. protectCount must match exactly, with no range test as in
        // StaffTrainingProtectTBL, and null comes back without a log when nothing matches.
        for (int i = 0; i < Inst.lstData.Count; ++i)
        {
            if (Inst.lstData[i].position == position
                && Inst.lstData[i].trainingType == tType
                && Inst.lstData[i].protectCount == protectCount)
            {
                return Inst.lstData[i];
            }
        }
        return null;
    }
}
