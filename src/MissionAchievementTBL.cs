/*
 * Loads the mission achievement table into a dictionary keyed by UID and answers lookups from it.
 * Initialize opens the TBL file and parses every row in a fixed column order. Destroy empties the
 * dictionary. The static accessors read the singleton's dictionary, so Initialize must run before
 * GetData or GetDataList can return anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionAchievementTBL : Singleton<MissionAchievementTBL>, ITable
{
	/// <summary>
	/// Keyed by UID. Dictionary.Add throws on a UID it has already seen, so a reload needs Destroy
	/// first.
	/// </summary>
	Dictionary<int, MissionAchievementData> dicData = new Dictionary<int, MissionAchievementData> ();

	public override string ToString()
	{
		return  string.Format("MissionAchievementTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData ("TBL", "MissionAchievementTBL");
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
            MissionAchievementData data = new MissionAchievementData();

            // nLevel sets the size of the three per-level arrays, so a row holds 12 + 3 × nLevel
            // fields. If maxLevel were 5, each row would need 27 fields.
            int nLevel = MissionAchievementData.maxLevel;
            byte i;
            int j = 0;

            data.UID = int.Parse(result[j++]);
            data.nMission_Group = new int[3];
            for (i = 0; i < 3; ++i)
            {
                data.nMission_Group[i] = int.Parse(result[j++]);
            }
            data.szMission_Small_Name = int.Parse(result[j++]);
            data.szMission_Text = int.Parse(result[j++]);
            data.nMission_Type = int.Parse(result[j++]);
            data.nMission_TypeValue = int.Parse(result[j++]);
            data.nMission_Condition = new int[nLevel];
            for (i = 0; i < nLevel; ++i)
            {
                data.nMission_Condition[i] = int.Parse(result[j++]);
            }

            data.nReward_Item = new int[nLevel];
            data.nReward_Count = new int[nLevel];
            // The reward columns alternate item then count for each level. The condition columns
            // come before them as one unbroken run.
            for (i = 0; i < nLevel; ++i)
            {
                data.nReward_Item[i] = int.Parse(result[j++]);
                data.nReward_Count[i] = int.Parse(result[j++]);
            }

            data.szLarge_Image = result[j++];
            data.szLarge_String = int.Parse(result[j++]);
            data.szNormal_Image = result[j++];
            data.szNormal_String = int.Parse(result[j++]);

            dicData.Add(data.UID, data);
		}

		reader.Close();
		return true;
	}

    /// <summary>
    /// Returns the live dictionary rather than a copy, so any change a caller makes alters the
    /// table.
    /// </summary>
    public static Dictionary<int, MissionAchievementData> GetDataList()
    {
        return Singleton<MissionAchievementTBL>.Inst.dicData;
    }

    /// <summary>
    /// On a miss it logs an error and returns null, so callers must check for null.
    /// </summary>
    public static MissionAchievementData GetData(int uID)
    {
        MissionAchievementData data = null;
        if (!Singleton<MissionAchievementTBL>.Inst.dicData.TryGetValue(uID, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<MissionAchievementTBL>.Inst.ToString(), uID);
        return data;
    }
}
