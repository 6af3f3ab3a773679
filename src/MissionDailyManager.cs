using System;
using System.Collections.Generic;

/// <summary>
/// The player's daily missions (one MissionDailyData per MissionDailyTBL row the server lists)
/// and the event mission that pays out once enough daily missions are cleared.
/// </summary>
public class MissionDailyManager : Singleton<MissionDailyManager>
{
    public List<MissionDailyData> m_missionDailyList = new List<MissionDailyData>();
    public MissionDailyEventData m_EventmissionData = new MissionDailyEventData();

    /// <summary>One mission a MissionDailyTBL row, none begun, until the server lists the day's.</summary>
    public void InitMissionDaily()
    {
        ResetMissionDaily();
        foreach (MissionDailyTBLData tbl in MissionDailyTBL.GetDataList())
            m_missionDailyList.Add(new MissionDailyData(tbl));
        m_EventmissionData = new MissionDailyEventData();
    }

    public void ResetMissionDaily()
    {
        m_missionDailyList.Clear();
    }

    /// <summary>Adds or updates a mission: its progress and state (0 doing, 1 reward waiting, 2 taken).</summary>
    public void ApplyDailyMission(int missionUID, byte clearCount, byte state)
    {
        MissionDailyData data = GetMissionDailyData(missionUID);
        if (data == null)
        {
            MissionDailyTBLData tbl = MissionDailyTBL.GetData(missionUID);
            if (tbl == null) return;
            data = new MissionDailyData(tbl);
            m_missionDailyList.Add(data);
        }
        data.nCurCount = Math.Min(clearCount, data.nMaxCount);
        data.eState = state <= (byte)MissionDailyData.MissionDailyState.Complete ? (MissionDailyData.MissionDailyState)state : MissionDailyData.MissionDailyState.Doing;
    }

    public MissionDailyData GetMissionDailyData(int missionUID)
    {
        return m_missionDailyList.Find(x => x.m_data != null && x.m_data.nUID == missionUID);
    }

    /// <summary>Marks a mission's reward taken; false when it is unknown or was not waiting.</summary>
    public bool CompleteDailyMission(int missionUID)
    {
        MissionDailyData data = GetMissionDailyData(missionUID);
        if (data == null || data.eState == MissionDailyData.MissionDailyState.Complete) return false;
        data.eState = MissionDailyData.MissionDailyState.Complete;
        data.nCurCount = data.nMaxCount;
        return true;
    }

    /// <summary>Rewards waiting first, then missions in progress, then those taken; by id within each.</summary>
    public void SortDailyMission()
    {
        m_missionDailyList.Sort((a, b) =>
        {
            int sa = Order(a.eState), sb = Order(b.eState);
            if (sa != sb) return sa.CompareTo(sb);
            return (a.m_data != null ? a.m_data.nUID : 0).CompareTo(b.m_data != null ? b.m_data.nUID : 0);
        });
    }

    static int Order(MissionDailyData.MissionDailyState state)
    {
        switch (state)
        {
            case MissionDailyData.MissionDailyState.Success: return 0;
            case MissionDailyData.MissionDailyState.Doing: return 1;
        }
        return 2;
    }

    public int GetCompleteCount()
    {
        return m_missionDailyList.FindAll(x => x.eState == MissionDailyData.MissionDailyState.Complete).Count;
    }

    public int GetRewardCount()
    {
        return m_missionDailyList.FindAll(x => x.eState == MissionDailyData.MissionDailyState.Success).Count;
    }

    /// <summary>Sets the daily mission badge to the number of rewards waiting.</summary>
    public void CheckFinishMission()
    {
        Manage.Utility.SetNoticeMarkData(NoticeType.DailyMission, GetRewardCount());
    }

    /// <summary>
    /// The event mission from the mission info: whether it runs, how many missions are cleared
    /// toward it, how many it needs, and the item it gives.
    /// </summary>
    public void ApplyEventMissionData(byte accept, int complete, int maxCount, int itemUID, int itemCount)
    {
        m_EventmissionData.bIsEvent = accept != 0;
        m_EventmissionData.nCurCount = complete;
        m_EventmissionData.nMaxCount = maxCount;
        m_EventmissionData.nEventItemUID = itemUID;
        m_EventmissionData.nEventItemCount = itemCount;
    }

    /// <summary>The event mission state after a reward: still running, and the cleared count.</summary>
    public void ApplyEventMissionData(byte accept, int complete)
    {
        m_EventmissionData.bIsEvent = accept != 0;
        m_EventmissionData.nCurCount = complete;
    }

    public void CompleteEventMission()
    {
        m_EventmissionData.bComplete = true;
        m_EventmissionData.bIsEvent = false;
    }
}
