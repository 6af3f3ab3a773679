namespace Versus
{
	/// <summary>
	/// A weekly goal with the value reached.
	/// </summary>
	public class GoalInfo
	{
	}

}
