/*
 * Reads special ball rows into a dictionary keyed by specialBallUID. It answers lookups by UID and
 * by group, and decides which ball should appear from the current homerun count, combo, point,
 * elapsed time and a probability roll. Every lookup reads the singleton's dictionary, so
 * Initialize must have loaded it first. Group queries scan every entry because the dictionary is
 * keyed by UID, not by group.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HomerunSpecialBallData
{
    public int specialBallGroupID;
    public int specialBallKind;
    public int specialBallUID;
    public string specialBallName;
    public int specialBallEffect1;
    public int specialBallEffect2;
    public int specialBallEffect3;
    public int specialBallApperarCombo;
    public int specialBallApperarPoint;
    public int specialBallApperarTime;
    public int specialBallApperarHomerun;
    public int specialBallApperarProbability;
}

public class HomerunSpecialBallTBL : Singleton<HomerunSpecialBallTBL>, ITable
{
    Dictionary<int, HomerunSpecialBallData> dicData;

    public HomerunSpecialBallTBL() {
        dicData = new Dictionary<int, HomerunSpecialBallData>();
    }

    public string ToString() { return string.Format("HomerunSpecialBallTBL({0})", dicData.Count); }

    public bool Initialize() {
        return LoadData("TBL", "HomerunSpecialBallTBL");
    }

    public void Destroy() {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] lines;
        while (reader.ReadLine(out lines))
        {
            HomerunSpecialBallData data = new HomerunSpecialBallData();
            int index = 0;

            data.specialBallGroupID = int.Parse(lines[index++]);
            data.specialBallKind = int.Parse(lines[index++]);
            data.specialBallUID = int.Parse(lines[index++]);
            // The name column is kept as raw text; every other column goes through int.Parse,
            // which throws on non-numeric values.
            data.specialBallName = lines[index++];
            data.specialBallEffect1 = int.Parse(lines[index++]);
            data.specialBallEffect2 = int.Parse(lines[index++]);
            data.specialBallEffect3 = int.Parse(lines[index++]);
            data.specialBallApperarCombo = int.Parse(lines[index++]);
            data.specialBallApperarPoint = int.Parse(lines[index++]);
            data.specialBallApperarTime = int.Parse(lines[index++]);
            data.specialBallApperarHomerun = int.Parse(lines[index++]);
            data.specialBallApperarProbability = int.Parse(lines[index++]);

            // Dictionary.Add throws on a repeated UID, which stops the load with the earlier rows
            // kept.
            dicData.Add(data.specialBallUID, data);
        }
        reader.Close();

        return true;
    }

    public static HomerunSpecialBallData GetData(int uID)
    {
        HomerunSpecialBallData data = null;
        // On a missing UID the error is logged and null is returned, so callers must check the
        // result.
        if (!Singleton<HomerunSpecialBallTBL>.Inst.dicData.TryGetValue(uID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : SpecialBall({1}) is not exists!", Singleton<HomerunSpecialBallTBL>.Inst.ToString(), uID);
        }
        return data;
    }

    /// <summary> 스폐셜볼 그룹 아이디가 있는지 확인 </summary>
    /// <param name="specialBallGroupID">스폐셜볼 그룹 아이디</param>
    public static bool IsExistSpecialBallDataByGroupID(int specialBallGroupID)
    {
        foreach (var item in Singleton<HomerunSpecialBallTBL>.Inst.dicData)
        {
            if (item.Value.specialBallGroupID == specialBallGroupID)
                return true;
        }
        return false;
    }

    /// <summary> 출현하는 스페셜볼 타입 </summary>
    /// <param name="specialBallGroupID">스폐셜볼 그룹 아이디</param>
    /// <param name="homerunCount">홈런 개수</param>
    /// <param name="combo">콤보 수</param>
    /// <param name="point">받아온 포인트</param>
    /// <param name="time">경과된 시간</param>
    /// <param name="probability">등장할 확률</param>
    public static int GetBallType(int specialBallGroupID, int homerunCount, int combo, int point, int time, int probability)
    {
        // An entry is chosen only when it belongs to the group and passes every filter below; a
        // zero in a condition column disables that condition. The first qualifying entry in
        // dictionary enumeration order wins, and -1 means no entry qualified.
        foreach (var item in Singleton<HomerunSpecialBallTBL>.Inst.dicData)
        {
            if (item.Value.specialBallGroupID != specialBallGroupID)
                continue;

            // Combo and homerun conditions need an exact match, while point and time conditions
            // act as minimums.
            if (item.Value.specialBallApperarCombo != 0 && item.Value.specialBallApperarCombo != combo)
                continue;

            if (item.Value.specialBallApperarPoint != 0 && item.Value.specialBallApperarPoint > point)
                continue;

            if (item.Value.specialBallApperarTime != 0 && item.Value.specialBallApperarTime > time)
                continue;

            if (item.Value.specialBallApperarHomerun != 0 && item.Value.specialBallApperarHomerun != homerunCount)
                continue;

            // The roll passes when it is at or below the entry's threshold: with
            // specialBallApperarProbability 30, a probability of 25 returns the UID and 31 moves
            // on to the next entry.
            if (probability <= item.Value.specialBallApperarProbability)
                return item.Key; // 스페셜볼 uid 반환
        }

        return -1;
    }
}
