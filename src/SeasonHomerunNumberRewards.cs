using System.Collections.Generic;
/// <summary>
/// Season homerun derby rewards by homerun count of a level.
/// </summary>
public class SeasonHomerunNumberRewards
{
	public void GetRewards(int homerunCount, ref List<ItemUnit> rewards) { }
	public object rewards { get; private set; }
}
