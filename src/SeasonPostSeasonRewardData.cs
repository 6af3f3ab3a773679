/// <summary>
/// Post season reward of one result and difficulty: money and up to three items.
/// </summary>
public class SeasonPostSeasonRewardData
{
	public int			result;
	public int			difficult;
	public int			rewardMoney;
	public ItemUnit[]	rewardItems = new ItemUnit[3];

	/// <summary>
	/// Items that are set and valid.
	/// </summary>
	public int GetRewardCount()
	{
		int count = 0;
		foreach (ItemUnit item in rewardItems)
		{
			if (item != null && item.isValid)
				count++;
		}
		return count;
	}

	/// <summary>
	/// False (item empty, never null: the reward screens fill three slots) for an index outside the
	/// three slots or an invalid item.
	/// </summary>
	public bool GetRewardItem(int index, out ItemUnit item)
	{
		item = ((0 <= index && index < rewardItems.Length) ? rewardItems[index] : null) ?? new ItemUnit();
		return item != null && item.isValid;
	}
}
