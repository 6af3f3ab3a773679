/// <summary>
/// UI effect sound IDs in two blocks. The first counts up from GameStart at 101 to
/// SurvivalEnd_Reward at 135. The second restarts with Next at 151 and runs through TeamPackage26
/// at 154. Max is 155, one past the last ID, not a count of sounds, and 136 to 150 are unnamed.
/// </summary>
public enum UIEffectSound
{
	GameStart = 101,
	MenuSelect,
	Ok,
	Cancel,
	Enchant_Success,
	Enchant_Fail,
	Get_Player,
	Get_Player2,
	Roulette_Start,
	Celebrate,
	Get_Random,
	EQ_TranscentStart,
	EQ_TranscentSuccess,
	EQ_TranscentFail,
	Club_ResultReward,
	PlayerAwaken_Success,
	PlayerAwaken_Fail,
	LuckyBall_Item,
	LuckyBall_Start,
	LuckyBall_Cycling,
	LuckyBall_Homerun,
	Staff_Upgrade,
	Staff_Training,
	Staff_Transcent_Success,
	Staff_Transcent_Fail,
	TeamPackage25,
	Draft,
	PlayerEquip_Tuning,
	PlayerLimitBreak_Success,
	PlayerLimitBreak_Fail,
	StepMission_Success,
	LuckyBall_Bonus,
	Staff_Switch,
	SurvivalMain_WinCount,
	SurvivalEnd_Reward,
	Next = 151,
	Suceess,
	Failure,
	TeamPackage26,
	Max
}
