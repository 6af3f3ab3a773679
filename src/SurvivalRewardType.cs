/// <summary>
/// Survival reward tiers Normal 1 and Premium 2, with Max at 3; the default value 0 has no name.
/// </summary>
public enum SurvivalRewardType
{
	Normal = 1,
	Premium,
	Max
}
