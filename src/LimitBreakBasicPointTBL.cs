using System.Collections.Generic;
using UnityEngine;

/// <summary> 한계돌파 기본 포인트 데이터 </summary>
public class LimitBreakBasicPointData
{
    /// <summary> 선수종류(0:타자, 1:투수 2:돌파poison)</summary>
    public int playerKind;
    /// <summary> 돌파재료 종류 </summary>
    public int materialKind;
    /// <summary> 기본 상승수치 </summary>
    public int addPoint;
    /// <summary> 기본 상승 최대치 </summary>
    public int maxPoint;
}

/// <summary> 한계돌파 기본 포인트 </summary>
public class LimitBreakBasicPointTBL : Singleton<LimitBreakBasicPointTBL>, ITable
{
    /// <summary>
    /// The setter is private, but the list itself is public and can still be changed by callers.
    /// </summary>
    public List<LimitBreakBasicPointData> lstData { get; private set; }

    public LimitBreakBasicPointTBL()
    {
        lstData = new List<LimitBreakBasicPointData>();
    }

    public string ToString() { return string.Format("LimitBreakBasicPointTBL({0})", lstData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "LimitBreakBasicPointTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] lines;
        while (reader.ReadLine(out lines))
        {
            LimitBreakBasicPointData data = new LimitBreakBasicPointData();
            int index = 0;

            data.playerKind = int.Parse(lines[index++]);
            data.materialKind = int.Parse(lines[index++]);
            data.addPoint = int.Parse(lines[index++]);
            data.maxPoint = int.Parse(lines[index++]);

            lstData.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary> 한계돌파 기본 테이블 데이터 가져오기 </summary>
    public static LimitBreakBasicPointData GetData(int playerKind, int materialKind)
    {
        foreach (LimitBreakBasicPointData data in Singleton<LimitBreakBasicPointTBL>.Inst.lstData)
        {
            // The first row with a matching kind pair is returned. Returns null with no log when
            // nothing matches.
            if (playerKind == data.playerKind && materialKind == data.materialKind)
                return data;
        }
        return null;
    }

    /// <summary> 기본 포인트 리스트 가져오기 </summary>
    public static List<LimitBreakBasicPointData> GetAllData()
    {
        return Singleton<LimitBreakBasicPointTBL>.Inst.lstData;
    }
}
