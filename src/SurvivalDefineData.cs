/// <summary>
/// Survival mode define keys from Start_Inning 0 to BasicReward_Type 9, with Max at 10 as their
/// count.
/// </summary>
public enum SurvivalDefineData
{
	Start_Inning,
	Max_Inning,
	Extra_Ininng_Rule,
	FullCount,
	Player_Condition,
	Player_Select,
	Play_End,
	Enchant_Count,
	EndTime_Count,
	BasicReward_Type,
	Max
}
