/*
 * Loads pack experience rows and groups them into lists keyed by pack uID, one entry per grade.
 * GetDataList fetches a group, and GetData scans that group for a grade. Both log an error when
 * nothing is found.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PackExpData
{    
    /// <summary>
    /// uID and grade are bytes, so byte.Parse throws an OverflowException for any value outside 0
    /// to 255.
    /// </summary>
    public byte uID;
    public byte grade;
    public int exp;

    /// <summary>
    /// Orders rows by grade, ascending. Its signature fits Comparison&lt;PackExpData&gt;, so it can
    /// be passed to List.Sort.
    /// </summary>
    public static int Compare(PackExpData left, PackExpData right)
    {
        if (left.grade > right.grade)
            return 1;

        if (left.grade < right.grade)
            return -1;

        return 0;
    }
}

public class PackExpTBL : Singleton<PackExpTBL>, ITable
{
    Dictionary<int, List<PackExpData>> dicData = new Dictionary<int, List<PackExpData>>();
	int dataCnt = 0;

    public override string ToString()
    {
        // Reports the number of uID groups, not the number of rows.
        return  string.Format("PackExpTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData ("TBL", "PackExpTBL");
    }

    public void Destroy()
    {
        dicData.Clear ();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();		
        if(false == reader.Open(path, file)) return false;

        string[] result = null;
        while(reader.ReadLine(out result))
        {		
			PackExpData data = new PackExpData();		
            int i = 0;

            data.uID = byte.Parse(result[i++]);
            data.grade = byte.Parse(result[i++]);
            data.exp = int.Parse(result[i++]);

			AddData(data);
        }

        reader.Close();
        return true;
    }

    void AddData(PackExpData data)
    {
        if (null == data)
            return;

        // The byte uID widens to the int key, so GetDataList's int argument finds the same group.
        int key = data.uID;
        if(!dicData.ContainsKey(key))
            dicData.Add(key, new List<PackExpData>());

        dicData[key].Add(data);
        dataCnt += 1;
    }

    public static List<PackExpData> GetDataList(int uID)
    {
        List<PackExpData> lst = null;

        if (!Singleton<PackExpTBL>.Inst.dicData.TryGetValue(uID, out lst))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<PackExpTBL>.Inst.ToString(), uID);

        return lst;		
    }

    /// <summary>
    /// A missing uID logs twice, once inside GetDataList and once here. If several rows share a
    /// grade, the first in file order is returned.
    /// </summary>
    public static PackExpData GetData(int uID, byte grade)
    {
        List<PackExpData> lst = GetDataList(uID);
        if (null != lst && 0 < lst.Count)
        {
            foreach (var v in lst)
            {
                if (v.grade == grade)
                    return v;
            }
        }

        Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<PackExpTBL>.Inst.ToString(), uID, grade);
        return null;
    }
}
