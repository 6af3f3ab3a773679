/*
 * Loads the AppMoveTBL table from the TBL folder into a list of AppMoveData rows, one per line
 * read, and exposes the loaded rows. Initialize must run before GetList has anything to return.
 * Destroy empties the list, and a later Initialize appends to it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppMoveData
{
    public int uid;
    public int linkType;
    public int linkSubType;
    public int sceneType;
    public int sceneSubType;
    public byte moveType;

}
public class AppMoveTBL : Singleton<AppMoveTBL>, ITable
{
    private List<AppMoveData> lstData = new List<AppMoveData>();

    public override string ToString()
    {
        return string.Format("AppMoveTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AppMoveTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Each line must hold at least six columns in the order uid, linkType, linkSubType, sceneType,
    /// sceneSubType, moveType. A non-numeric field, or a moveType outside 0 to 255, makes Parse
    /// throw.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader T = new TableReader();

        if (!T.Open(path, file, false))
            return false;

        while (T.ReadLine(out string[] data))
        {
            AppMoveData tblData = new AppMoveData();
            int index = 0;

            tblData.uid = int.Parse(data[index++]);
            tblData.linkType = int.Parse(data[index++]);
            tblData.linkSubType = int.Parse(data[index++]);
            tblData.sceneType = int.Parse(data[index++]);
            tblData.sceneSubType = int.Parse(data[index++]);
            tblData.moveType = byte.Parse(data[index++]);

            lstData.Add(tblData);
        }

        T.Close();
        return true;
    }


    /// <summary>
    /// Linear search that returns the first row with the given uid, or null when none matches.
    /// </summary>
    AppMoveData TryGetData(int uid)
    {
        for(int i = 0; i < lstData.Count; ++ i)
        {
            if (uid == lstData[i].uid)
                return lstData[i];
        }

        return null;
    }



    /// <summary>
    /// Returns the singleton's own list rather than a new one, so changes made by the caller alter
    /// the loaded table.
    /// </summary>
    public static List<AppMoveData> GetList()
    {
        if (Inst.lstData == null)
        {
            return null;
        }

        return Inst.lstData;
    }
}
