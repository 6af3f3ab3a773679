// What a fielder or runner reports to the judge (GameManager.OnJudgeReport).
public enum AI_REPORT
{
	eAR_NONE = 0,
	eAR_FLY_CATCH,
	eAR_ERRORBALL_CATCH,
	eAR_DEFENDER_BASE_CATCH,
	eAR_DEFENDER_BASE_REACH,
	eAR_DEFENDER_BASE_TAG,
	eAR_ATTACKER_BASE_REACH
}
