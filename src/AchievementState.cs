public enum AchievementState
{
    None,
    Progress,
    Complete,
    Reward,
}
