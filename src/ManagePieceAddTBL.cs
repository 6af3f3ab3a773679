/*
 * Holds one settings row with a value, a count and a cash cost, read from the first line of the
 * table. Only that first line is parsed and any later lines are ignored.
 */
using UnityEngine;


public class ManagePieceAddData
{
    public int pieceAddValue;
    public int pieceAddCount;
    public int pieceAddCostCash;
}
public class ManagePieceAddTBL : Singleton<ManagePieceAddTBL>, ITable
{
    private ManagePieceAddData data;

    public ManagePieceAddTBL()
    {
        // Created up front so GetData never returns null. An empty table leaves all three fields
        // at 0 while Initialize still returns true.
        data = new ManagePieceAddData();
    }

    public override string ToString()
    {
        // Shows pieceAddValue rather than a row count, since there is only one row.
        return string.Format("ManagePieceAddTBL({0})", data.pieceAddValue);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManagePieceAddTBL");
    }

    /// <summary>
    /// There is nothing to clear. The row keeps its last loaded values until another Initialize
    /// overwrites them.
    /// </summary>
    public void Destroy()
    {
    }

    bool LoadData(string path, string file)
    {
        TableReader tblReader = new TableReader();
        if (tblReader.Open(path, file) == false) return false;

        string[] cols = null;

        if(tblReader.ReadLine(out cols) == true)
        {
            int idx = 0;
            data.pieceAddValue = int.Parse(cols[idx++]);
            data.pieceAddCount = int.Parse(cols[idx++]);
            data.pieceAddCostCash = int.Parse(cols[idx++]);
        }

        tblReader.Close();

        return true;
    }

    public static ManagePieceAddData GetData()
    {
        return Singleton<ManagePieceAddTBL>.Inst.data;
    }

    public static int GetPieceAddValue()
    {
        if (GetData() == null) return 0;
        return GetData().pieceAddValue;
    }

    public static int GetPieceAddCount()
    {
        if (GetData() == null) return 0;
        return GetData().pieceAddCount;
    }

    public static int GetPieceAddCostCash()
    {
        if (GetData() == null) return 0;
        return GetData().pieceAddCostCash;
    }
}
