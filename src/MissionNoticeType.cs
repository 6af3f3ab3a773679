/// <summary>
/// Kind of a mission notice on the lobby bottom bar.
/// </summary>
public enum MissionNoticeType
{
    eNone,
    eDailyMission,
    eAchivementMission,
    eClubDailyMission,
    eClubWeeklyMission,
    eNewReturnMission,
    eDraftGageFull,
    eDraftDayFull,
}
