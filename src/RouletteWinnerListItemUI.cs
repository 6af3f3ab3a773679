/*
 * Fills one winner row with a lucky index, a team symbol, and the winner's name with the reward
 * price; a null winner hides the row.
 */
using UnityEngine;
using Roulette;
using Manage;

public class RouletteWinnerListItemUI : UIBase 
{
	[SerializeField] UISprite sprite_Team;
	[SerializeField] UILabel label_NameAndLuckyPrice;
	[SerializeField] UILabel label_LuckyIdx;
	
	public void Apply(Roulette.Winner winner)
	{
		if(null != winner)
		{
			SetLuckyIdx(winner);
			SetTeam(winner.teamID);
			SetNameAndPrice(winner);
		}
		else
		{
			SetActive(false);
		}
	}

	void SetLuckyIdx(Roulette.Winner winner)
	{
		UIUtil.SetLabel(label_LuckyIdx, Manage.Utility.GetStringFormat(936168, winner.luckyIdx.ToString()));
	}
	
	void SetTeam(int teamNo)
	{
		// winner.teamID arrives as a team number and is converted to a team ID before lookup. When
		// no team data is found, the sprite is left unchanged.
		int teamID = Manage.Utility.GetTeamIDFromTeamNO(teamNo);
		TeamListData teamData = Manage.Utility.GetTeamListData(teamID);
		if(null != teamData)
		{
			UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_Team), teamData.teamSymbol);
		}
	}

	void SetNameAndPrice(Roulette.Winner winner)
	{
		string name = winner.name;
		string price = Manage.Utility.GetMoneyText(winner.rewardPrice, false);
		
		UIUtil.SetLabel(label_NameAndLuckyPrice, Manage.Utility.GetStringFormat(936155, name, price));
	}
}
