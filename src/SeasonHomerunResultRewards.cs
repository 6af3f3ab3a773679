using System.Collections.Generic;

/// <summary>
/// Season homerun derby rewards of a level: the winner's and the one of each round reached.
/// </summary>
public class SeasonHomerunResultRewards
{
	public ItemUnit winnerReward = new ItemUnit();
	public List<ItemUnit> roundRewards = new List<ItemUnit>();

	public ItemUnit GetWinnerReward() { return winnerReward; }

	public ItemUnit GetRoundReward(int round)
	{
		return (0 < round && round <= roundRewards.Count) ? roundRewards[round - 1] : new ItemUnit();
	}
}
