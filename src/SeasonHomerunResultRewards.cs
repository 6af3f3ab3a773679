using System.Collections.Generic;
/// <summary>
/// Season homerun derby rewards by rank of a level.
/// </summary>
public class SeasonHomerunResultRewards
{
	public ItemUnit GetRoundReward(int resultround) { return default(ItemUnit); }
	public ItemUnit GetWinnerReward() { return default(ItemUnit); }
}
