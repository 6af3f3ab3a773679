/// <summary>
/// State of an achievement: in progress, reward waiting, or done.
/// </summary>
public enum AchievementState
{
    None,
    Progress,
    Complete,
    Reward,
}
