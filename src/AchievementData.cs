/// <summary>
/// Holds one achievement's runtime progress, clear level and state, built from its mission table
/// row and starting at zero progress in the Progress state.
/// </summary>
public class AchievementData
{
	public int UID;
    public int nProgress;                               //  진행도
    public int nClearLevel;                             //  클리어 레벨
    public AchievementState state;                      //  업적 상태

    public MissionAchievementData missionAchieveData;

    public AchievementData(MissionAchievementData data)
    {
		UID	= data.UID;
        nProgress = 0;
        nClearLevel = 0;

        missionAchieveData = data;
        state = AchievementState.Progress;
    }
}
