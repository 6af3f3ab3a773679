/*
 * Loads staff skill rows from TBL/StaffSkillListTBL into a dictionary keyed by unique ID when
 * Initialize runs. GetData fetches one row by that ID, logging and returning null when it is
 * absent. Each row has 23 fixed columns followed by skillEffectCount effect ID columns. Reloading
 * without Destroy would re-add every ID and make Dictionary.Add throw.
 */
using System;
using System.Collections.Generic;

public class StaffSkillListTBL : Singleton<StaffSkillListTBL>, ITable
{
    private Dictionary<int, StaffSkillListData> dicData = null;
    /// <summary>
    /// Number of effect ID columns read after the fixed columns of each row; changing it changes
    /// the expected row width.
    /// </summary>
    readonly int skillEffectCount = 5;

    public StaffSkillListTBL()
    {
        dicData = new Dictionary<int, StaffSkillListData>();
    }

    public new string ToString()
    {
        return string.Format("StaffSkillListTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "StaffSkillListTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, file, false))
            return false;

        string[] szLine;
        while (tr.ReadLine(out szLine))
        {
            StaffSkillListData data = new StaffSkillListData();
            int cnt = 0;

            data.uniqueID = int.Parse(szLine[cnt++]);
            data.skillNO = int.Parse(szLine[cnt++]);
            data.grade = int.Parse(szLine[cnt++]);
            data.gameMode = (StaffSkillGameMode)int.Parse(szLine[cnt++]);
            data.playerPos = (StaffSkillPlayerPos)int.Parse(szLine[cnt++]);
            data.buffType = (StaffSkillBuffType)int.Parse(szLine[cnt++]);
            // Any positive value counts as true, e.g. 2 gives true while 0 or -1 give false.
            data.isPlayer = (0 < int.Parse(szLine[cnt++])) ? true : false;
            data.nameID = int.Parse(szLine[cnt++]);
            data.conditionID = int.Parse(szLine[cnt++]);
            data.effectID = int.Parse(szLine[cnt++]);
            data.simpleEffID = int.Parse(szLine[cnt++]);
            data.skillIconName = szLine[cnt++];
            data.skillBuffName = szLine[cnt++];
            data.skillImageName = szLine[cnt++];
            data.level = int.Parse(szLine[cnt++]);
            data.maxLevel = int.Parse(szLine[cnt++]);
            data.isForceSkill = (0 < int.Parse(szLine[cnt++])) ? true : false;
            data.activeTimeType = (StaffSkiilApplyCase)int.Parse(szLine[cnt++]);
            data.activeTimeValue = int.Parse(szLine[cnt++]);
            data.situation = (StaffSkillSituation)int.Parse(szLine[cnt++]);
            data.activeCount = int.Parse(szLine[cnt++]);
            data.activeRate = int.Parse(szLine[cnt++]);
            data.usePoint = int.Parse(szLine[cnt++]);

            // Zero or negative IDs mark empty slots and are skipped, so columns 12 0 7 0 0 add 12
            // and then 7.
            for (int i = 0; i < skillEffectCount; i++)
            {
                int eid = int.Parse(szLine[cnt++]);
                if (0 < eid)
                {
                    data.effectIDs.Add(eid);
                }
            }

            // Keyed by uniqueID rather than skillNO, so rows may share a skill number as long as
            // their unique IDs differ.
            dicData.Add(data.uniqueID, data);
        }

        tr.Close();
        return true;
    }

    public static StaffSkillListData GetData(int uniqueID)
    {
        StaffSkillListData data = null;
        if (false == Singleton<StaffSkillListTBL>.Inst.dicData.TryGetValue(uniqueID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<StaffSkillListTBL>.Inst.ToString(), uniqueID);
        }

        return data;
    }
}
