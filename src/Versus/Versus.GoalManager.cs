namespace Versus
{
	/// <summary>
	/// The weekly goals of a versus mode.
	/// </summary>
	public class GoalManager
	{
	}

}
