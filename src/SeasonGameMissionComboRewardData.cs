using System.Collections.Generic;

/// <summary>
/// Rewards of a combo of season match missions.
/// </summary>
public class SeasonGameMissionComboRewardData
{
	public int missionCombo;
	public List<ItemUnit> rewardItems = new List<ItemUnit>();

	public void GetRewardItem(int index, out int itemID, out int itemValue)
	{
		itemID = 0;
		itemValue = 0;
		if (index < 0 || index >= rewardItems.Count || rewardItems[index] == null) return;
		itemID = rewardItems[index].itemID;
		itemValue = (int)rewardItems[index].itemCount;
	}
}
