/// <summary>
/// Situation codes for staff skills, covering runners on base, score gaps, pitcher and batter hands
/// for both sides, and team buffs or debuffs; they run from None 0 to TeamBuff 25, with Max at 26.
/// </summary>
public enum StaffSkillSituation
{
	None,
	TeamDebuff,
	PlayerSkill,
	MYThreeRunner,
	MYTwoRunner,
	MYOneRunner,
	Attack,
	Defense,
	LoseGapOne,
	LoseGapThree,
	LoseGapFive,
	WinGapOne,
	WinGapThree,
	WinGapFive,
	MyPitcher_LHand,
	MyPitcher_RHand,
	MyBatter_LHand,
	MyBatter_RHand,
	OPPitcher_LHand,
	OPPitcher_RHand,
	OPBatter_LHand,
	OPBatter_RHand,
	OPThreeRunner,
	OPTwoRunner,
	OPOneRunner,
	TeamBuff,
	Max
}
