/*
 * Loads one reset point count for each player kind into a dictionary and returns it by kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageLevelupResetPointTBL : Singleton<ManageLevelupResetPointTBL>, ITable
{
    Dictionary<int, int> dicData;
    public ManageLevelupResetPointTBL()
    {
        dicData = new Dictionary<int, int>();
    }

    public override string ToString()
    {
        return string.Format("ManageLevelupResetPointTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageLevelupResetPointTBL");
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

            int idx = 0;
            int kind = int.Parse(cols[idx++]);
            int point = int.Parse(cols[idx++]);

            // A repeated kind makes Dictionary.Add throw, so each kind must appear only once.
            dicData.Add(kind, point);
        }

        tblReader.Close();

        return true;
    }

    public static int GetData(int playerKind)
    {
        int resetPoint = 0;
        // On a miss TryGetValue leaves resetPoint at its default of 0. An unknown kind therefore
        // logs an error and returns 0, which callers cannot tell apart from a stored 0.
        if (Singleton<ManageLevelupResetPointTBL>.Inst.dicData.TryGetValue(playerKind, out resetPoint) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<ManageLevelupResetPointTBL>.Inst.ToString(), playerKind);
        }
        return resetPoint;
    }
}
