/*
 * Keeps the player's achievements in a dictionary keyed by the mission achievement table's keys,
 * which the lookups treat as UIDs, and derives each one's state from its clear level and progress.
 * InitAchievementList must run before anything else, because every other method reads
 * m_achieveList. Each mission row carries a three-level group (large, middle, small) in
 * nMission_Group. The group queries return one representative entry per distinct group value, and
 * CheckStateReward and CheckStateAllComplete walk those entries to roll Reward and Complete up to
 * the upper levels.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : Singleton<AchievementManager>
{
    #region Public Variables

    public Dictionary<int, AchievementData> m_achieveList;  //  업적 리스트
    /// <summary>
    /// Counts every tier of every achievement, so 12 table rows become 60.
    /// </summary>
    public int TotalCount;                                  //  업적 다계급 포함
    public int CompelteCount;                               //  업적 다계급 포함
	public int RewardableCount;								//	업적 다계급 포함
	public StepMissionInfo stepMission;
    #endregion  Public Variables end.
    
    #region Public Function

    //  업적 초기화
    public void InitAchievementList()
    {
        TotalCount = 0;

        // Replacing the dictionary discards earlier progress, so server data must be applied after
        // this call.
        m_achieveList = new Dictionary<int, AchievementData>();

        var missionTable = MissionAchievementTBL.GetDataList();

		foreach(var item in missionTable)
		{
			m_achieveList.Add(item.Key, new AchievementData(item.Value));
			++TotalCount;
		}
        // 다계급을 감안해서 토탈 수치 실행
        TotalCount *= 5;
		stepMission = new StepMissionInfo();
    }

    /// <summary>
    /// Recomputes both counters from scratch, using the states that ApplyAchievementData sets, so
    /// call it after applying data.
    /// </summary>
    public void CheckCompleteCount()
    {
        CompelteCount = 0;
		RewardableCount = 0;
        foreach (AchievementData item in m_achieveList.Values)
        {
            CompelteCount += item.nClearLevel;
			if (item.state == AchievementState.Reward)
				++RewardableCount;
        }
    }

    /// <summary>
    /// Unknown UIDs are ignored; the state is recomputed at once so it matches the new progress and
    /// level.
    /// </summary>
    public void ApplyAchievementData(int nUID, int nProgress, int nLevel)
    {
		AchievementData foundAchievement = null;
		if (m_achieveList.TryGetValue(nUID, out foundAchievement) == true)
		{
			foundAchievement.nProgress = nProgress;
			foundAchievement.nClearLevel = nLevel;
			foundAchievement.state = CheckComplete(foundAchievement);
		}
    }

	public void ApplyAchievementData(AchievementData data)
	{
		data.state = CheckComplete(data);
	}

    public AchievementData GetAchievementData(int nUID)
    {
		AchievementData foundAchievement = null;
		if (m_achieveList.TryGetValue(nUID, out foundAchievement) == false)
			return null;
		return foundAchievement;
    }

    /// <summary>
    /// Example: nClearLevel 2, nMission_Condition[2] 30 and nProgress 35 gives Reward, and
    /// nProgress 20 gives Progress; nClearLevel 5 gives Complete without reading the array.
    /// </summary>
    public AchievementState CheckComplete(AchievementData data)
    {
        if (data.nClearLevel >= 5)
        {
            return AchievementState.Complete;
        }
        else
        {
            // nClearLevel indexes the condition array here, so it must be 0 to 4.
            if (data.missionAchieveData.nMission_Condition[data.nClearLevel] <= data.nProgress)
            {
                return AchievementState.Reward;
            }
            else
            {
                return AchievementState.Progress;
            }
        }
    }
	/// <summary>
	/// Returns the first match in dictionary enumeration order; Small, or no match, returns null.
	/// </summary>
	public AchievementData GetAhievementData(ELEMENT_ACHIEVEMENT_TYPE groupType, int nGroup_Large, int nGroup_Middle)
	{
		AchievementData aData = null;
		foreach (var item in m_achieveList)
		{
			switch(groupType)
			{
			case ELEMENT_ACHIEVEMENT_TYPE.Large:
				if (nGroup_Large == item.Value.missionAchieveData.nMission_Group[0])
				{
					aData = item.Value;
					return aData;
				}
				break;
			case ELEMENT_ACHIEVEMENT_TYPE.Middle:
				if (nGroup_Large == item.Value.missionAchieveData.nMission_Group[0]
					&& nGroup_Middle == item.Value.missionAchieveData.nMission_Group[1])
				{
					aData = item.Value;
					return aData;
				}
				break;
			}
		}
		return aData;
	}
    /// <summary>
    /// Keeps the first entry seen for each distinct group value at the requested level. Large scans
    /// everything, Middle only entries in nLargeGroup, and Small only entries in both nLargeGroup
    /// and nMiddleGroup. Example: groups (1,1,1), (1,1,2) and (1,2,1) with Middle and nLargeGroup 1
    /// give two entries.
    /// </summary>
    public void GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE groupType, int nLargeGroup, int nMiddleGroup, out List<AchievementData> dataList)
    {
        dataList = new List<AchievementData>();
        foreach (var item in m_achieveList)
        {
			switch(groupType)
			{
			case ELEMENT_ACHIEVEMENT_TYPE.Large:
				if (CheckContainData(groupType, item.Value.missionAchieveData.nMission_Group[0], dataList) == false)
					dataList.Add(item.Value);
				break;
			case ELEMENT_ACHIEVEMENT_TYPE.Middle:
				if(nLargeGroup == item.Value.missionAchieveData.nMission_Group[0])
				{
					if (CheckContainData(groupType, item.Value.missionAchieveData.nMission_Group[1], dataList) == false)
						dataList.Add(item.Value);
				}
				break;
			case ELEMENT_ACHIEVEMENT_TYPE.Small:
				if (nLargeGroup == item.Value.missionAchieveData.nMission_Group[0] && nMiddleGroup == item.Value.missionAchieveData.nMission_Group[1])
				{
					if (CheckContainData(groupType, item.Value.missionAchieveData.nMission_Group[2], dataList) == false)
						dataList.Add(item.Value);
				}
				break;
			}
        }
    }

	/// <summary>
	/// Uses the enum's integer value as the group index, so Large, Middle and Small must be 0, 1
	/// and 2 to match the fixed indices above.
	/// </summary>
	bool CheckContainData(ELEMENT_ACHIEVEMENT_TYPE groupType, int nGroupValue, List<AchievementData> dataList)
	{
		for (int i = 0; i < dataList.Count; ++i)
		{
			if (dataList[i].missionAchieveData.nMission_Group[(int)groupType] == nGroupValue)
				return true;
		}
		return false;
	}

	/// <summary>
	/// For Large, each middle representative in data's large group checks itself as Middle,
	/// stopping at the first Reward. For Middle, the result is Reward if any small representative
	/// under data's large and middle groups is in that state.
	/// </summary>
	public AchievementState CheckStateReward(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
	{
		List<AchievementData> dataList = null;
		AchievementState toNextLevel = AchievementState.Progress;
		if(type == ELEMENT_ACHIEVEMENT_TYPE.Large)
		{
			// The middle group passed here has no effect on the result, since the Middle branch
			// filters on the large group alone.
			GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Middle, data.missionAchieveData.nMission_Group[0], data.missionAchieveData.nMission_Group[1], out dataList);
			for (int i = 0; i < dataList.Count; ++i)
			{
				toNextLevel = CheckStateReward(ELEMENT_ACHIEVEMENT_TYPE.Middle, dataList[i]);
				if (toNextLevel == AchievementState.Reward)
					return toNextLevel;
			}
		}
		else
		{
			GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Small, data.missionAchieveData.nMission_Group[0], data.missionAchieveData.nMission_Group[1], out dataList);
			for (int i = 0; i < dataList.Count; ++i)
			{
				if (dataList[i].state == AchievementState.Reward)
					return AchievementState.Reward;
			}
		}
		return toNextLevel;
	}

	/// <summary>
	/// Large checks each Middle representative's own state and its Small entries; Middle is
	/// Complete only when every Small is.
	/// </summary>
	public AchievementState CheckStateAllComplete(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
	{
		List<AchievementData> dataList = null;
		// Starting at Complete makes a group with no entries count as Complete.
		AchievementState toNextLevel = AchievementState.Complete;
		if(type == ELEMENT_ACHIEVEMENT_TYPE.Large)
		{
			GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Middle, data.missionAchieveData.nMission_Group[0], data.missionAchieveData.nMission_Group[1], out dataList);
			for (int i = 0; i < dataList.Count; ++i)
			{
				toNextLevel = CheckStateAllComplete(ELEMENT_ACHIEVEMENT_TYPE.Middle, dataList[i]);
				// Returning Progress at once means later middle groups are not examined.
				if (toNextLevel != AchievementState.Complete || dataList[i].state != AchievementState.Complete)
					return AchievementState.Progress;
			}
		}
		else
		{
			GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Small, data.missionAchieveData.nMission_Group[0], data.missionAchieveData.nMission_Group[1], out dataList);
			for (int i = 0; i < dataList.Count; ++i)
			{				
				if (dataList[i].state != AchievementState.Complete)
					toNextLevel = AchievementState.Progress;
			}
		}
		return toNextLevel;
	}
    #endregion  Public Function end.

}
