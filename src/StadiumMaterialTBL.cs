/*
 * Loads material rows from TBL/StadiumMaterialTBL into a list on the singleton when Initialize
 * runs. GetData scans that list for the first row matching a material name, shader and type.
 * Destroy empties the list; calling Initialize again without it appends a second copy of every
 * row.
 */
using System.Collections.Generic;

public class StadiumMaterialData
{
    public string name;
    public string shader;
    public StadiumMaterialType type;
    public int textureCount;
    public string materialPath;
    public string[] texturePath;
}

public class StadiumMaterialTBL : Singleton<StadiumMaterialTBL>, ITable
{
    private List<StadiumMaterialData> listData;

    public StadiumMaterialTBL ()
    {
        listData = new List<StadiumMaterialData>();
    }

    public new string ToString()
    {
        return string.Format("StadiumMaterialTBL({0})", listData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "StadiumMaterialTBL");
    }

    public void Destroy()
    {
        listData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, file, false))
            return false;

        string[] szLine;
        while (tr.ReadLine(out szLine))
        {
            int cnt = 0;

            StadiumMaterialData data = new StadiumMaterialData();
            data.name = szLine[cnt++];
            data.shader = szLine[cnt++];
            // Column order in the table differs from field order: type, then material path, then
            // texture count.
            data.type = (StadiumMaterialType)int.Parse(szLine[cnt++]);
            data.materialPath = szLine[cnt++];
            data.textureCount = int.Parse(szLine[cnt++]);
            // Exactly four texture path columns are read per row whatever textureCount says, so
            // every row needs all four.
            data.texturePath = new string[4];

            for (int i = 0; i < 4; i++)
            {
                data.texturePath[i] = szLine[cnt++];
            }

            listData.Add(data);
        }

        tr.Close();
        return true;
    }

    public static StadiumMaterialData GetData(string matName, string shaderName, StadiumMaterialType type)
    {
        foreach (StadiumMaterialData data in Singleton<StadiumMaterialTBL>.Inst.listData)
        {
            // The stored name only has to appear inside matName, e.g. a row named Seat matches
            // Seat_Blue, while the shader must match exactly; rows earlier in the table win.
            if (matName.Contains(data.name) && data.shader.Equals(shaderName) && type == data.type)
            {
                return data;
            }
        }

        Debug.LogErrorFormat("[TBL] {0} : Material({1} / {2}) is not exists!", Singleton<StadiumMaterialTBL>.Inst.ToString(), matName, shaderName);
        return null;
    }
}
