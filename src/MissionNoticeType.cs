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
