using System.Collections.Generic;

/// <summary>
/// Queue of mission notices (a daily, achievement or club mission cleared, a comeback mission
/// step, the draft gauge full) shown one at a time on the lobby bottom bar. The same notice is
/// not queued twice.
/// </summary>
public class MissionNoticeManager : Singleton<MissionNoticeManager>
{
    private readonly List<MissionNoticeData> queue = new List<MissionNoticeData>();

    public void AddMission(MissionNoticeType type, int missionID, int count)
    {
        Add(new MissionNoticeData() { type = type, missionID = missionID, count = count });
    }

    public void AddNewReturn(MissionNoticeType type, int term, int userType, int stage)
    {
        Add(new MissionNoticeData() { type = type, term = term, userType = userType, stage = stage });
    }

    public void AddDraft(MissionNoticeType type)
    {
        Add(new MissionNoticeData() { type = type });
    }

    private void Add(MissionNoticeData data)
    {
        if (queue.Exists(x => x.type == data.type && x.missionID == data.missionID && x.count == data.count
                              && x.term == data.term && x.userType == data.userType && x.stage == data.stage))
            return;
        queue.Add(data);
    }

    /// <summary>The next notice, taken off the queue; null when none is waiting.</summary>
    public MissionNoticeData Get2()
    {
        if (queue.Count == 0) return null;
        MissionNoticeData data = queue[0];
        queue.RemoveAt(0);
        return data;
    }

    public void Clear()
    {
        queue.Clear();
    }

    public void Update()
    {
    }
}
