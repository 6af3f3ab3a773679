using System.Collections.Generic;

/// <summary>
/// Season homerun derby rewards of a level by homerun count: each step gives its item once
/// that many homeruns are hit.
/// </summary>
public class SeasonHomerunNumberRewards
{
	public class RewardStep
	{
		public int number;
		public int itemID;
		public int itemValue;
	}

	public List<RewardStep> rewards = new List<RewardStep>();

	public void GetRewards(int homerunCount, ref List<ItemUnit> items)
	{
		if (items == null) items = new List<ItemUnit>();
		foreach (RewardStep step in rewards)
			if (step.number <= homerunCount) items.Add(new ItemUnit(step.itemID, step.itemValue));
	}
}
