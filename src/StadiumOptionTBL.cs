/*
 * Loads per-team stadium settings for each graphics quality. Every row holds a nested list of
 * objects, their materials, material values and per-texture color, tiling, offset and name.
 * LoadData walks one row with a single running column index, building StadiumOption, StadiumObject
 * and StadiumMaterial in turn, and stores the result under MakeKey of team number and quality.
 * GetData rebuilds that key to fetch a team's option, and FindMaterial then picks one object's
 * materials by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StadiumMaterial
{
    public string szMaterial;
    public string szShader;
    public int valueCount;
    public float[] fValue;
    public int nTextureCnt;
    public UnityEngine.Color[] Color;
    public UnityEngine.Vector2[] ptTiling;
    public UnityEngine.Vector2[] ptOffset;
    public String[] szTexture;
}

public class StadiumObject
{
    public String szObject;
    public int nMaterialCnt;
    public StadiumMaterial[] materials;
}

public class StadiumOption
{
    public int nTeamNO;
    public GameSetting.GrapicQuality eLevel;
    public int nObjectCnt;
    public StadiumObject[] objects;

    public int uniqueKey { get { return StadiumOption.MakeKey(nTeamNO, eLevel); } }

    /// <summary>
    /// Linear search for the first object whose name matches exactly; on no match data stays null
    /// and false is returned.
    /// </summary>
    public bool FindMaterial(string szObject, out StadiumMaterial[] data)
    {
        data = null;
        for (int o = 0; o < objects.Length; o++)
        {
            if (objects[o].szObject == szObject)
            {
                data = objects[o].materials;
                return true;
            }
        }    
        return false;
    }

    public static int MakeKey(int no, GameSetting.GrapicQuality level)
    {
        // Quality goes in the low 8 bits, e.g. team 5 at quality 1 gives 1280 | 1 = 1281.
        return (no << 8) | (int)level;
    }
}

public class StadiumOptionTBL : Singleton<StadiumOptionTBL>, ITable
{
    private Dictionary<int, StadiumOption> dicData;

	public StadiumOptionTBL()
    {
		dicData = new Dictionary<int, StadiumOption>();
	}

	public new string ToString()
	{
		return string.Format("StadiumOptionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StadiumOptionTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tr = new TableReader();
		if (false == tr.Open(path, file, false))
			return false;

        string[] szLine;

		while (tr.ReadLine(out szLine))
		{
            StadiumOption data = new StadiumOption();
            // Each count column says how many of the following groups to read, so a wrong count
            // shifts every later column of the row. Example: one object with one material, two
            // values and one texture needs 3 + 2 + 3 + 2 + 1 + 9 = 20 columns.
            int cnt = 0;

            data.nTeamNO = int.Parse(szLine[cnt++]);
            data.eLevel = (GameSetting.GrapicQuality)int.Parse(szLine[cnt++]);
            data.nObjectCnt = int.Parse(szLine[cnt++]);

            data.objects = new StadiumObject[data.nObjectCnt];

            for (int o = 0; o < data.objects.Length; o++)
            {   
                StadiumObject _object = new StadiumObject();
                _object.szObject = szLine[cnt++];
                _object.nMaterialCnt = int.Parse(szLine[cnt++]);

                _object.materials = new StadiumMaterial[_object.nMaterialCnt];

                for (int mt = 0; mt < _object.materials.Length; mt++)
                {   
                    StadiumMaterial material = new StadiumMaterial();

                    material.szMaterial = szLine[cnt++];
                    material.szShader = szLine[cnt++];

                    material.valueCount = int.Parse(szLine[cnt++]);
                    material.fValue = new float[material.valueCount];

                    for (int v = 0; v < material.valueCount; v++)
                    {
                        // Floats parse with the invariant culture, so a decimal point reads the
                        // same whatever the device locale.
                        material.fValue[v] = float.Parse(szLine[cnt++], System.Globalization.CultureInfo.InvariantCulture);
                    }   

                    material.nTextureCnt = int.Parse(szLine[cnt++]);
                    material.Color = new UnityEngine.Color[material.nTextureCnt];
                    material.ptTiling = new UnityEngine.Vector2[material.nTextureCnt];
                    material.ptOffset = new UnityEngine.Vector2[material.nTextureCnt];
                    material.szTexture = new String[material.nTextureCnt];

                    for (int t = 0; t < material.nTextureCnt; t++)
                    {
                        // Each texture takes nine columns: RGBA color, tiling x and y, offset x
                        // and y, and the texture name.
                        material.Color[t] = new UnityEngine.Color(float.Parse(szLine[cnt++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(szLine[cnt++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(szLine[cnt++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(szLine[cnt++], System.Globalization.CultureInfo.InvariantCulture));
                        material.ptTiling[t] = new Vector2(float.Parse(szLine[cnt++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(szLine[cnt++], System.Globalization.CultureInfo.InvariantCulture));
                        material.ptOffset[t] = new Vector2(float.Parse(szLine[cnt++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(szLine[cnt++], System.Globalization.CultureInfo.InvariantCulture));
                        material.szTexture[t] = szLine[cnt++];
                    }

                    _object.materials[mt] = material;
                }

                data.objects[o] = _object;
            }

            // Dictionary.Add throws if a team and quality pair appears twice.
            dicData.Add(data.uniqueKey, data);
        }

		tr.Close();
		return true;
	}

	public static StadiumOption GetData(int nTeamID, GameSetting.GrapicQuality eLevel)
	{
		StadiumOption op = null;
		// A missing pair is logged and null is returned, so callers must check for null before
		// calling FindMaterial.
		if (!Singleton<StadiumOptionTBL>.Inst.dicData.TryGetValue(StadiumOption.MakeKey(nTeamID, eLevel), out op))
		{
			Debug.LogErrorFormat("[TBL] {0} : stadium({1}) option({2}) is not exists!", Singleton<StadiumOptionTBL>.Inst.ToString(), nTeamID, eLevel);
		}

		return op;
	}
}
