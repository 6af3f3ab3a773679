/// <summary>
/// Plain data holder of seven public fields, with no behavior.
/// </summary>
public class AIRunnerConditionData
{
	public	int		runnerBase;
	public	int		runnerSpeedMin;
	public	int		runnerSpeedMax;
	public	int		stealChance;
	public	float	stealTryMin;
	public	float	stealTryMax;
	public	int		situationID;
}
