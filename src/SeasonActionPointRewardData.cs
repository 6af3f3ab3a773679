using System.Collections.Generic;
/// <summary>
/// A row of the season action point reward table.
/// </summary>
public class SeasonActionPointRewardData
{
	public void GetRewardStep(int i, int actionPoint) { }
}
