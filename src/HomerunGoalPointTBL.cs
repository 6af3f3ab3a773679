using UnityEngine;
using System.Collections.Generic;

/// <summary> 홈런 경기 목표 득점포인트 테이블 데이터 </summary>
public class HomerunGoalPointData
{
    /// <summary> 시작 득점포인트 </summary>
    public int minPoint;
    /// <summary> 마지막 득점포인트 </summary>
    public int maxPoint;
    /// <summary> 홈런 게임 목표 포인트 </summary>
    public int goalPoint;
}

/// <summary> 홈런 경기 목표 득점포인트 테이블 </summary>
public class HomerunGoalPointTBL : Singleton<HomerunGoalPointTBL>, ITable
{
    List<HomerunGoalPointData> lstData;

    public HomerunGoalPointTBL()
    {
        lstData = new List<HomerunGoalPointData>();
    }

    public string ToString() { return string.Format("HomerunGoalPointTBL({0})", lstData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "HomerunGoalPointTBL");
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
            HomerunGoalPointData data = new HomerunGoalPointData();
            int index = 0;

            data.minPoint = int.Parse(lines[index++]);
            data.maxPoint = int.Parse(lines[index++]);
            data.goalPoint = int.Parse(lines[index++]);

            lstData.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary> 벽 관통한 포인트로 홈런 목표 포인트 구하기 </summary>
    public static int GetGoalPoint( int point )
    {
        // lstData is set in the constructor and never replaced, so this null check only guards a
        // table that was never constructed.
        List<HomerunGoalPointData> list = Singleton<HomerunGoalPointTBL>.Inst.lstData;
        if (list == null) return 0;

        for (int i = 0; i < list.Count; ++i)
        {
            // Inclusive range. For example, a row 100..199 with goalPoint 500 gives 500 for both
            // point 100 and point 199.
            if (list[i].minPoint <= point && point <= list[i].maxPoint)
                return list[i].goalPoint;
        }

        // Returns 0 when no range matches, with no error logged, so callers cannot tell "no row"
        // from a goal of 0.
        return 0;
    }
}
