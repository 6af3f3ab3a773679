/// <summary>
/// State of a mission package step for its reward: locked, in progress, reward ready (or ready but past), taken; or the package not bought, or an error.
/// </summary>
public enum MissionPackage_StepState
{
    None,
    Lock,
    Progress,
    Ready_Reward,
    Ready_Over,
    Complete,
    NotPurchase,
    Error,
}
