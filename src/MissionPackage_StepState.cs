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
