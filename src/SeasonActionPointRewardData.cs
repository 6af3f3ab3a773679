using System.Collections.Generic;

/// <summary>
/// Action point rewards of a season level: each step gives its item once the points reach it.
/// </summary>
public class SeasonActionPointRewardData
{
	public class Step
	{
		public int actionPoint;
		public ItemUnit rewardItem = new ItemUnit();
	}

	public List<Step> steps = new List<Step>();

	/// <summary>
	/// Step i, with an empty item while the action points have not reached it.
	/// </summary>
	public Step GetRewardStep(int index, int actionPoint)
	{
		if (index < 0 || index >= steps.Count || steps[index].actionPoint > actionPoint) return new Step();
		return steps[index];
	}
}
