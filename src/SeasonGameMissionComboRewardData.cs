using System.Collections.Generic;
/// <summary>
/// A row of the season match mission combo reward table.
/// </summary>
public class SeasonGameMissionComboRewardData
{
	public void GetRewardItem(int a0, out int itemTid, out int itemValue) { itemTid = default(int); itemValue = default(int); }
	public int missionCombo { get; private set; }
}
