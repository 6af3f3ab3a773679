/// <summary>
/// Keys of AIRunnerConstTBL.
/// </summary>
public enum AIRunnerConstType
{
	BestBaseRun100MeterTime,
	WorstBaseRun100MeterTime,
	BestNextBaseRunJudgmentRange,
	WorstNextBaseRunJudgmentRange,
	Max,
}
