namespace Versus
{
	/// <summary>
	/// Weekly goal kinds as numbered in the weekly goal table.
	/// </summary>
	public enum GoalType
	{
		Win = 0,
		Play,
		Homerun,
		Hit,
		StrikeOut,
		Runs,
		Successive,
	}
}
