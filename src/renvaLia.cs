/// <summary>
/// Defines daily check tab kinds and day limits, draft setting keys numbered 0 to 11 with Max 12,
/// and draft mode steps.
/// </summary>
public enum DailyCheckBoxTapType
{
	DailyCheck = 0,
	NewDailyCheck = 1,
	NewDailyCheckMission = 2,
	None = 3,
}

public enum DailyCheckDefine
{
	/// <summary>
	/// The OLD and NEW caps differ, 28 against 27 days.
	/// </summary>
	MAX_CHECK_DAY_OLD = 28,
	MAX_CHECK_DAY_NEW = 27,
}

public enum DraftDefineDataType
{
	Token_Default = 0,
	Token_DefaultTime = 1,
	Token_Gauge_Max = 2,
	Token_Gauge_RewardID = 3,
	Token_Gauge_RewardCount = 4,
	Token_Check = 5,
	Token_Gauge_Check = 6,
	DefaultTerm = 7,
	NominationBasicItemID = 8,
	NominationBasicUseCount = 9,
	NominationPremiumItemID = 10,
	NominationPremiumUseCount = 11,
	Max = 12,
}

public enum DraftModeType
{
	None = 0,
	Create = 1,
	Progress = 2,
	Result = 3,
	Reset = 4,
}
