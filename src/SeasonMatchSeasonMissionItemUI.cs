/*
 * Fills one row of the cleared season mission list. It shows the mission text formatted from its
 * string ID and goals, the player's year text, year icon and name, and the reward item name with
 * its count.
 */
using UnityEngine;

public class SeasonMatchSeasonMissionItemUI : UIBase
{
	// [ static define ]
	// ---------------------------------------------
	[SerializeField] private UILabel label_Mission;
	[SerializeField] private UILabel label_Year;
	[SerializeField] private UISprite sprite_Year;
	[SerializeField] private UILabel label_Name;
	[SerializeField] private UILabel label_Item;

	// [ define function ]
	// ---------------------------------------------
	public void Apply(Season.MissionClear mission)
	{
		// A null entry leaves the row's labels unchanged.
		if (null != mission)
		{
			// Mission
			SetMission(mission.data);

			// Player
			SetPlayer(mission.player.playerData);

			// Reward
			SetReward(mission.data.reward);
		}
	}

	private void SetMission(SeasonMissionData data)
	{
		// The goal value is passed as the format argument of the mission string.
		UIUtil.SetLabel(label_Mission, Manage.Utility.GetStringFormat(data.stringID, data.goals));
	}

	private void SetPlayer(PlayerData pData)
	{
		UIUtil.SetLabel(label_Year, Card.Utility.GetYearText(pData));
		Card.Utility.SetCardIcon(sprite_Year, Card.Utility.GetYearIcon(pData, UnitEnum.Size.Large));
		UIUtil.SetLabel(label_Name, pData.name);
	}

	private void SetReward(ItemUnit itemUnit)
	{
		UIUtil.SetLabel(label_Item, Manage.Utility.GetItemName(itemUnit.itemID, itemUnit.itemCount, true));
	}
}
