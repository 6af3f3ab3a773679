/*
 * Loads level-up point awards for each player kind and level, grouped into one list per kind in
 * file order, and returns the row for a kind and level. AddData caches the current kind's list
 * between consecutive rows, so a file sorted by kind needs one dictionary lookup per kind. GetData
 * logs one message for an unknown kind and another for a known kind that lacks the level, and
 * returns null in both cases.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageLevelupGivePointData
{
    public int playerKind;
    public int level;
    public int levelupGivePoint;
}

public class ManageLevelupGivePointTBL : Singleton<ManageLevelupGivePointTBL>, ITable
{
    Dictionary<int, List<ManageLevelupGivePointData>> dicData;
    public ManageLevelupGivePointTBL()
    {
        dicData = new Dictionary<int, List<ManageLevelupGivePointData>>();
    }

    public override string ToString()
    {
        return string.Format("ManageLevelupGivePointTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageLevelupGivePointTBL");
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
        List<ManageLevelupGivePointData> lstData = null;
        string[] cols = null;
        while (true)
        {
            if (tblReader.ReadLine(out cols) == false) break;

            ManageLevelupGivePointData data = new ManageLevelupGivePointData();
            int idx = 0;
            data.playerKind = int.Parse(cols[idx++]);
            data.level = int.Parse(cols[idx++]);
            data.levelupGivePoint = int.Parse(cols[idx++]);

            AddData(data, ref lstKey, ref lstData);
        }

        tblReader.Close();

        return true;
    }

    void AddData(ManageLevelupGivePointData data, ref int lstKey, ref List<ManageLevelupGivePointData> lstData)
    {
        // lstData starts null, so the first row always looks up or creates a list. A kind that
        // appears again after other kinds is appended to its existing list.
        if (lstData == null || lstKey != data.playerKind)
        {
            lstKey = data.playerKind;
            if (dicData.TryGetValue(lstKey, out lstData) == false)
            {
                lstData = new List<ManageLevelupGivePointData>();
                dicData.Add(lstKey, lstData);
            }
        }
        lstData.Add(data);
    }

    public static ManageLevelupGivePointData GetData(int playerKind, int level)
    {
        List<ManageLevelupGivePointData> lstData = null;
        if (Singleton<ManageLevelupGivePointTBL>.Inst.dicData.TryGetValue(playerKind, out lstData) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<ManageLevelupGivePointTBL>.Inst.ToString(), playerKind);
            return null;
        }

        // Linear scan in file order in which the first row with a matching level wins.
        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].level == level)
                return lstData[i];
        }

        Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<ManageLevelupGivePointTBL>.Inst.ToString(), playerKind, level);
        return null;
    }
}
